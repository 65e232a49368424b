namespace CalvaLio
{
    /// <summary>
    /// Which model to show: the wolf's data id, its personality and its level.
    /// </summary>
    public class CharModelDataKey : ICharModelDataKey
    {
        private readonly int charID;
        private readonly Personality personality;
        private readonly int level;

        public CharModelDataKey(int charID, Personality personality, int level)
        {
            this.charID = charID;
            this.personality = personality;
            this.level = level;
        }

        public int CharID()
        {
            return charID;
        }

        public int Level()
        {
            return level;
        }

        public Personality Personality()
        {
            return personality;
        }
    }
}
