namespace CalvaLio
{
    using UnityEngine;

    /// <summary>
    /// A quest to breed to a given evolution level, either taken from a QuestDef or given directly.
    /// </summary>
    public class BreedQuest : Quest
    {
        public BreedQuest(int index, QuestDef questDef, int reqQuantity, int progress = 0) : base(index, questDef, reqQuantity, progress)
        {
            EvolutionLevelReq = questDef.EvolutionLevel;
        }

        /// <summary>
        /// Builds a BREED quest from a plain level, with no QuestDef.
        /// </summary>
        public BreedQuest(int index, int evolutionLevel, int reqQuantity, int progress = 0) : base(index, QuestType.BREED, string.Empty, reqQuantity, progress)
        {
            EvolutionLevelReq = evolutionLevel;
        }

        // API

        public int EvolutionLevelReq { get; private set; }
    }
}
