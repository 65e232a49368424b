namespace CalvaLio
{
    /// <summary>
    /// One of the player's wolves: which wolf it is (its character data), its personality, and what
    /// it has earned. CharacterManager keeps and saves it.
    /// </summary>
    public class CharacterEntity
    {
        public CharacterEntity(CharEntityID id, int charDataID, Personality personality)
        {
            ID = id;
            CharDataID = charDataID;
            Personality = personality;
        }

        public CharEntityID ID { get; private set; }

        public int CharDataID { get; private set; }

        public Personality Personality { get; private set; }

        public int likes;

        public CharacterData Data
        {
            get { return CharacterDataContainer.GetCharacterData(CharDataID); }
        }

        /// <summary>The wolf's experience, from which XPandLevelBank works out its level.</summary>
        public int xp;

        /// <summary>The level a wolf can reach: 10 for a common wolf, 5 more for each rarity above.</summary>
        public int GetCharacterMaxLevel()
        {
            return 10 + 5 * (int)Data.Rarity;
        }
    }
}
