using System.Linq;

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
        public static readonly System.Collections.Generic.Dictionary<PreyType, UnityEngine.Vector2Int> HuntMeatRewards = new System.Collections.Generic.Dictionary<PreyType, UnityEngine.Vector2Int>
        {
            { PreyType.Rabbit, new UnityEngine.Vector2Int(1, 3) },
            { PreyType.Sheep, new UnityEngine.Vector2Int(2, 5) },
            { PreyType.Gazelle, new UnityEngine.Vector2Int(3, 7) },
            { PreyType.Giraffe, new UnityEngine.Vector2Int(5, 10) }
        };
    }
}
