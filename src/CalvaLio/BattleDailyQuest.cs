/*
 * A BATTLE quest that records which animal type must be battled, while the required count and
 * progress stay with the Quest base class.
 */
namespace CalvaLio
{
    using UnityEngine;

    public class BattleDailyQuest : Quest
    {
        public BattleDailyQuest(int index, AnimalType animal, int reqQuantity, int progress = 0) 
            : base(index, QuestType.BATTLE, string.Empty, reqQuantity, progress)
        {
            AnimalToBattle = animal;
        }

        // API

        public AnimalType AnimalToBattle { get; private set; }
    }
}
