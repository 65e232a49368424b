namespace CalvaLio
{
    /// <summary>
    /// What one kind of wolf is: its name term, rarity, icon, and whether the player can have it
    /// (quest wolves only take part in the story).
    /// </summary>
    public class CharacterData
    {
        public CharacterData(int id, string name, Rarity rarity, string spriteIconName, bool unlocked, bool isQuestWolf)
        {
            ID = id;
            Name = name;
            Rarity = rarity;
            SpriteIconName = spriteIconName;
            Unlocked = unlocked;
            this.isQuestWolf = isQuestWolf;
        }

        public int ID { get; private set; }
        public string Name { get; private set; }
        public Rarity Rarity { get; private set; }
        public string SpriteIconName { get; private set; }
        public bool Unlocked { get; private set; }
        public bool isQuestWolf;
    }
}
