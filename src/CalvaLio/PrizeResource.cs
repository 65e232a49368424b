namespace CalvaLio
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The chests and their prizes, and which shop chest holds the wolves of each rarity.
    /// </summary>
    public class PrizeResource
    {
        private static PrizeResource instance;

        public readonly Dictionary<Rarity, ChestType> rarityLevelToChest = new Dictionary<Rarity, ChestType>
        {
            { Rarity.Common, ChestType.COMMON },
            { Rarity.Endangered, ChestType.ENDANGERED },
            { Rarity.Mighty, ChestType.MIGHTY },
            { Rarity.Rare, ChestType.RARE },
            { Rarity.Hero, ChestType.HERO }
        };

        private readonly Dictionary<ChestType, ChestData> chests = new Dictionary<ChestType, ChestData>
        {
            { ChestType.DAILY_NORMAL, new ChestData(ChestType.DAILY_NORMAL, 2, new Prize(ResourceType.GOLD, 100), new Prize(ResourceType.GEMS, 5), new Prize(ResourceType.MEAT, 50)) },
            { ChestType.DAILY_UNCOMMON, new ChestData(ChestType.DAILY_UNCOMMON, 2, new Prize(ResourceType.GOLD, 250), new Prize(ResourceType.GEMS, 10), new Prize(14)) },
            { ChestType.DAILY_SPECIAL, new ChestData(ChestType.DAILY_SPECIAL, 3, new Prize(ResourceType.GOLD, 500), new Prize(ResourceType.GEMS, 25), new Prize(ResourceType.MEAT, 200), new Prize(19)) }
        };

        public static PrizeResource Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PrizeResource();
                }
                return instance;
            }
        }

        public ChestData GetChest(ChestType chestType)
        {
            return chests[chestType];
        }

        /// <summary>
        /// The daily chest for the next day's quests: the special one a time in ten, the uncommon
        /// one three times in ten, else the normal one.
        /// </summary>
        public ChestData GetDailyChestToGive()
        {
            float roll = Random.value;
            return chests[roll < 0.1f ? ChestType.DAILY_SPECIAL : roll < 0.4f ? ChestType.DAILY_UNCOMMON : ChestType.DAILY_NORMAL];
        }
    }
}
