/*
 * The level is recomputed from the saved XP on every read. AddXP therefore compares the level
 * before and after writing, and raises PlayerLevelChanged with the new level only when the two
 * differ.
 */
using System;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The player's experience, saved in the prefs; the player's level is the number of level
    /// thresholds the experience has passed (DifficultyCurves.PlayerXpForLevel).
    /// </summary>
    public class PlayerXpBank
    {
        private const string XP_KEY = "PlayerXP";

        public event EventHandler<IntIdEventArgs> PlayerLevelChanged;

        public int XP
        {
            get { return PlayerPrefs.GetInt(XP_KEY, 0); }
        }

        public int PlayerLevel
        {
            get { return LevelForXp(XP); }
        }

        public void AddXP(int amount)
        {
            int oldLevel = PlayerLevel;
            PlayerPrefs.SetInt(XP_KEY, XP + amount);
            int newLevel = PlayerLevel;
            if (newLevel != oldLevel && PlayerLevelChanged != null)
            {
                PlayerLevelChanged(this, new IntIdEventArgs(newLevel));
            }
        }

        private static int LevelForXp(int xp)
        {
            int level = 0;
            // Index 0 is never read. The level rises while a next threshold exists and is reached:
            // with thresholds {0,100,250} and 120 XP, the result is level 1.
            while (level + 1 < DifficultyCurves.PlayerXpForLevel.Length && xp >= DifficultyCurves.PlayerXpForLevel[level + 1])
            {
                level++;
            }
            return level;
        }
    }
}
