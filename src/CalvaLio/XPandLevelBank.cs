namespace CalvaLio
{
    /// <summary>
    /// A wolf's level from its experience: a wolf starts at level 1 and each feed gives it
    /// XP_PER_FEED experience.
    /// </summary>
    public static class XPandLevelBank
    {
        private const int XP_PER_FEED = 10;

        public static int CalculateWolfLevel(CharacterEntity wolf)
        {
            int level = 1;
            while (level < wolf.GetCharacterMaxLevel() && wolf.xp >= XP_PER_FEED * DifficultyCurves.GetNumFeedsToLevelFromXtoY(1, level + 1))
            {
                level++;
            }
            return level;
        }
    }
}
