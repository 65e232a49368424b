using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The game's balance tables, one entry per player level (0 to 47) where they go by level.
    /// </summary>
    public static class DifficultyCurves
    {
        public const int MAX_PLAYER_LEVEL = 47;

        /// <summary>Experience needed to reach each player level: 100 more for each level.</summary>
        public static readonly int[] PlayerXpForLevel = Enumerable.Range(0, MAX_PLAYER_LEVEL + 1).Select(level => 50 * level * (level + 1)).ToArray();

        /// <summary>The least and the most meat a hunted prey of each kind gives.</summary>
        public static readonly Dictionary<PreyType, Vector2Int> HuntMeatRewards = new Dictionary<PreyType, Vector2Int>
        {
            { PreyType.Rabbit, new Vector2Int(1, 3) },
            { PreyType.Sheep, new Vector2Int(2, 5) },
            { PreyType.Gazelle, new Vector2Int(3, 7) },
            { PreyType.Giraffe, new Vector2Int(5, 10) }
        };

        /// <summary>The free gems of the daily reward dialog at each player level: one more every 5 levels.</summary>
        public static readonly int[] GemDropForLevel = Enumerable.Range(0, MAX_PLAYER_LEVEL + 1).Select(level => 2 + level / 5).ToArray();

        /// <summary>The free gold (horseshoes) of the daily reward dialog at each player level: 10 more each level.</summary>
        public static readonly int[] HorseshoeDropForLevel = Enumerable.Range(0, MAX_PLAYER_LEVEL + 1).Select(level => 100 + 10 * level).ToArray();

        /// <summary>The feeds it takes to finish all of a day's quests at each player level: 10 more each level.</summary>
        public static readonly int[] FeedCostToFinishDailyQuestsPerLevel = Enumerable.Range(0, MAX_PLAYER_LEVEL + 1).Select(level => 30 + 10 * level).ToArray();

        /// <summary>The player's XP for a claimed daily quest: 20 more each level.</summary>
        public static int GetXpPerQuest(int level)
        {
            return 50 + 20 * level;
        }

        /// <summary>The feeds a wolf needs from level x to level y: as many for each level up as the level it leaves.</summary>
        public static int GetNumFeedsToLevelFromXtoY(int x, int y)
        {
            int feeds = 0;
            for (int level = x; level < y; level++)
            {
                feeds += level;
            }
            return feeds;
        }
    }
}
