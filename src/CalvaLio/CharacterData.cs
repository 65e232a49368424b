using System.Linq;

namespace CalvaLio
{
    /// <summary>
    /// What one kind of wolf is: its name term, rarity, icon, and whether the player can have it
    /// (quest wolves only take part in the story).
    /// </summary>
    public class CharacterData
    {
        public CharacterData(int id, string name, Rarity rarity, string spriteIconName, bool isQuestWolf)
        {
            ID = id;
            Name = name;
            Rarity = rarity;
            SpriteIconName = spriteIconName;
            this.isQuestWolf = isQuestWolf;
        }

        public int ID { get; private set; }
        public string Name { get; private set; }
        public Rarity Rarity { get; private set; }
        public string SpriteIconName { get; private set; }

        /// <summary>
        /// Whether the player has a wolf of this kind.
        /// </summary>
        public bool Unlocked
        {
            get { return CharacterManager.Instance.GetAllCharacters().Any(character => character.CharDataID == ID); }
        }

        public bool isQuestWolf;
    }
}
