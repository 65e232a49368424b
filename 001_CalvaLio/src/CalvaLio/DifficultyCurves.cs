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
    }
}
