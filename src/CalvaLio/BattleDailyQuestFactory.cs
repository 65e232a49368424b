/*
 * Creates battle daily quests whose required count comes from a feed cost, and stores only the
 * target animal type in ObscuredPrefs under a key built from the quest's index. The caller
 * supplies the required count and progress again when loading. ClearBattleQuest deletes that key.
 */
namespace CalvaLio
{
    using UnityEngine;
    using CodeStage.AntiCheat.ObscuredTypes;
    using System;

    public static class BattleDailyQuestFactory
    {
        // player prefs
        private const string BATTLE_QUEST_PREFIX = "DailyBattleQuest";
        private const string ANIMAL_SUFFIX = "AnimalToBattle";

        private const int DATA_MISSING = -1;

        private const float DIVISOR = 6f;

        public static BattleDailyQuest CreateBattleQuest(int index, DailyQuestDef questDef, int feedCost)
        {
            // The count is a random number between this minimum and twice it. For feedCost 20: 20
            // / 6 = 3.33, which rounds up to 4, so max is 8. The int overload of Random.Range
            // excludes max, so the count is 4 to 7. With feedCost 0 both bounds are 0 and the
            // count is 0.
            int minNumOthers = Mathf.CeilToInt(feedCost / DIVISOR);
            int maxNumOthers = minNumOthers * 2;
            int numOthers = UnityEngine.Random.Range(minNumOthers, maxNumOthers);

            BattleDailyQuest quest = new BattleDailyQuest(index, questDef.AnimalToBattle, numOthers, progress: 0);

            // Saving right away lets a later LoadBattleQuest with the same index find the animal.
            SaveBattleQuest(quest);

            return quest;
        }

        private static void SaveBattleQuest(BattleDailyQuest quest)
        {
            // save specific animal type
            ObscuredPrefs.SetInt(BATTLE_QUEST_PREFIX + quest.Index + ANIMAL_SUFFIX, (int)quest.AnimalToBattle);
        }

        public static BattleDailyQuest LoadBattleQuest(int index, int reqQuantity, int progress)
        {
            int animalType = ObscuredPrefs.GetInt(BATTLE_QUEST_PREFIX + index + ANIMAL_SUFFIX, DATA_MISSING);

            // A missing key only logs an error. Construction still goes ahead, with the -1 default
            // cast to AnimalType.
            if (animalType == DATA_MISSING)
            {
                Debug.LogError("Data missing for daily battle quest: index " + index + ". Creating new daily battle quest.");
            }

            AnimalType animalToBattle = (AnimalType)animalType;
            
            return new BattleDailyQuest(index, animalToBattle, reqQuantity, progress);
        }

        public static void ClearBattleQuest(int questIndex)
        {
            // clear specific animal type
            ObscuredPrefs.DeleteKey(BATTLE_QUEST_PREFIX + questIndex + ANIMAL_SUFFIX);
        }
    }
}
