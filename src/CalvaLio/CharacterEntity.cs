using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// One of the player's wolves: which wolf it is (its character data), its personality, and what
    /// it has earned. CharacterManager keeps and saves it.
    /// </summary>
    public class CharacterEntity : IBattleEntityData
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

        private const float BATTLE_HEALTH = 100f;
        private const float BATTLE_RECOVERY_TIME = 3f;

        private AbilitySet abilitySet;
        private Attributes attributes;

        /// <summary>
        /// Claw attack, its kind's attack and its personality's ability, at level 0.
        /// </summary>
        public AbilitySet AbilitySet
        {
            get { return abilitySet ?? (abilitySet = new AbilitySet(AbilityResource.GetAbilitiesForWolf(CharDataID, Personality), 0)); }
            set { abilitySet = value; }
        }

        public Attributes Attributes
        {
            get { return attributes ?? (attributes = new Attributes(BATTLE_HEALTH, BATTLE_RECOVERY_TIME)); }
            set { attributes = value; }
        }

        public BattleEntityController SpawnBattleEntity(Vector3 position, Quaternion rotation)
        {
            return BattleEntityController.Spawn("BattleEntities/Wolf", this, position, rotation);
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
