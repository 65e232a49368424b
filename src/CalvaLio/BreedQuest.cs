namespace CalvaLio
{
    using UnityEngine;

    /// <summary>
    /// A quest to breed to a given evolution level, either taken from a DailyQuestDef or given directly.
    /// </summary>
    public class BreedQuest : Quest
    {
        public BreedQuest(int index, DailyQuestDef questDef, int reqQuantity, int progress = 0) : base(index, questDef, reqQuantity, progress)
        {
            EvolutionLevelReq = questDef.EvolutionLevel;
        }

        /// <summary>
        /// Builds a BREED quest from a plain level, with no DailyQuestDef.
        /// </summary>
        public BreedQuest(int index, int evolutionLevel, int reqQuantity, int progress = 0) : base(index, QuestType.BREED, string.Empty, reqQuantity, progress)
        {
            EvolutionLevelReq = evolutionLevel;
        }

        // API

        public int EvolutionLevelReq { get; private set; }
    }
}
