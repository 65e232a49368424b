/*
 * Turns a daily quest definition into a quest object for slot index, choosing by quest type, and
 * writes the quest's target under one obscured pref per slot so LoadDailyQuest can rebuild it with
 * the saved quantity and progress. Battle quests go to BattleDailyQuestFactory. Every type other
 * than battle, hunt and breed is handled as a wolf-level quest. ClearQuestData removes what both
 * factories saved for the slot.
 */
namespace CalvaLio
{
    using CodeStage.AntiCheat.ObscuredTypes;
    using UnityEngine;

    /// <summary>
    /// Makes a daily quest of a slot from its definition and the feeds it should cost, saves what
    /// the quest is about (battles through BattleDailyQuestFactory), and loads it back.
    /// </summary>
    public static class DailyQuestFactory
    {
        // player prefs: the prey of a hunt quest, the evolution level of a breed quest, the wolf's ID
        // of a wolf-level quest
        private const string QUEST_TARGET_PREFIX = "DailyQuestTarget";

        /// <summary>
        /// Hunt and breed quests need the feed cost divided by these and rounded up: a cost of 40
        /// asks for 14 hunts or 4 breeds.
        /// </summary>
        private const float HUNT_DIVISOR = 3f;
        private const float BREED_DIVISOR = 10f;

        public static Quest CreateDailyQuest(int index, DailyQuestDef questDef, int feedCost)
        {
            switch (questDef.Type)
            {
                case QuestType.BATTLE:
                    return BattleDailyQuestFactory.CreateBattleQuest(index, questDef, feedCost);
                case QuestType.HUNT:
                    ObscuredPrefs.SetInt(QUEST_TARGET_PREFIX + index, (int)questDef.AnimalToHunt);
                    return new HuntDailyQuest(index, questDef.AnimalToHunt, Mathf.CeilToInt(feedCost / HUNT_DIVISOR));
                case QuestType.BREED:
                    ObscuredPrefs.SetInt(QUEST_TARGET_PREFIX + index, questDef.EvolutionLevel);
                    return new BreedQuest(index, questDef, Mathf.CeilToInt(feedCost / BREED_DIVISOR));
                default:
                    int levelUps;
                    // The wolf is chosen from the feed cost; its ID, not the wolf itself, is what
                    // gets saved for the slot.
                    CharacterEntity character = CharLevelQuestAssessor.ChooseBestCharacter(feedCost, out levelUps);
                    ObscuredPrefs.SetInt(QUEST_TARGET_PREFIX + index, character.ID.Value);
                    return new CharLevelQuest(index, questDef, character, levelUps);
            }
        }

        public static Quest LoadDailyQuest(int index, QuestType type, int reqQuantity, int progress)
        {
            // Read before the switch for every type; battle quests ignore it and load their own
            // data.
            int target = ObscuredPrefs.GetInt(QUEST_TARGET_PREFIX + index);
            switch (type)
            {
                case QuestType.BATTLE:
                    return BattleDailyQuestFactory.LoadBattleQuest(index, reqQuantity, progress);
                case QuestType.HUNT:
                    return new HuntDailyQuest(index, (PreyType)target, reqQuantity, progress);
                case QuestType.BREED:
                    return new BreedQuest(index, target, reqQuantity, progress);
                default:
                    // GetCharacter gives null for an ID the manager no longer holds, and that null
                    // is passed on.
                    CharacterEntity character = CharacterManager.Instance.GetCharacter(new CharEntityID(target));
                    CharLevelQuestAssessor.CharacterUsed(character);
                    return new CharLevelQuest(index, character, reqQuantity, progress);
            }
        }

        public static void ClearQuestData(Quest quest)
        {
            // Called for every quest type, not just battle, so the slot's battle data is always
            // cleared too.
            BattleDailyQuestFactory.ClearBattleQuest(quest.Index);
            ObscuredPrefs.DeleteKey(QUEST_TARGET_PREFIX + quest.Index);
            if (quest is CharLevelQuest)
            {
                CharLevelQuestAssessor.ClearQuestCharacter(((CharLevelQuest)quest).Character);
            }
        }
    }
}
