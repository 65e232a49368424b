/*
 * Keeps the current day's quests and daily chest, saved across sessions. On load it reads a
 * one-day TimedEvent and the saved quest type for each slot. While an earned chest is still
 * unopened it loads no quests at all. Otherwise it rebuilds the saved quests, or, if the day has
 * expired or data is missing, clears the slots and creates a new set. Creation shuffles the
 * possible definitions, keeps up to NUM_SLOTS of them, splits the level's feed-cost budget evenly
 * and saves the types. CreateNewDailyQuests does the same on demand and raises OnNewQuests.
 */
namespace CalvaLio
{
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using System;

    public class DailyQuestModel : QuestModel
    {
        protected override string PrefsPrefix { get { return "Daily"; } }
        private TimedEvent dailyEvent;

        // player prefs
        private const string QUEST_TYPES = "QuestTypes";
        private const string DAILY_QUEST_EXPIRY = "DailyQuestExpiry";
        
        public DailyQuestModel(OversightModel oversightModel) : base(oversightModel)
        {
            // Level-up events keep currentPlayerLevel current, and that value picks the feed-cost
            // budget for the next set.
            oversightModel.PlayerXpBank.PlayerLevelChanged += OnLevelUp;
        }

        private static TimeSpan DailyQuestPeriod
        {
            get
            {
                // The period is one day, zero hours, zero minutes and zero seconds.
                return new TimeSpan(1, 0, 0, 0);
            }
        }

        public QuestChest CurrentQuestChest { get; private set; }

        public CountdownTimer GetCountdownTimer()
        {
            return dailyEvent.ExpiryTimer;
        }

        protected override void SetCurrentQuestList()
        {
            currentQuestList = new List<Quest>();
            
            bool timerHadExistingData;
            // timerHadExistingData is false when no expiry was saved, and that case leads to new
            // quests below.
            dailyEvent = TimedEvent.LoadTimedEvent(DAILY_QUEST_EXPIRY, DailyQuestPeriod, out timerHadExistingData);

            // if chest is still available, don't need to do anything else
            if (DailyChestBank.ChestAvailable())
            {
                // Counts of 1 of 1 are passed in as the chest's totals, and currentQuestList stays
                // empty, so no quests are shown until the chest is opened.
                CurrentQuestChest = DailyChestBank.LoadDailyChest(1, 1);
                return;
            }

            // create new quests if expired
            bool createNewQuests = false;
            if (dailyEvent.EventIsOver())
            {
                // The timer is restarted before creation, so the new set gets a full day.
                dailyEvent.StartAgain(DailyQuestPeriod);
                createNewQuests = true;
            }

            int[] questTypes = PlayerPrefsUtility.GetIntArray(PrefsPrefix + QUEST_TYPES, -1, NUM_SLOTS);
            int numQuestsInArray = GetNumQuestsInArray(questTypes);
            // The saved types are counted up to the first -1. Example: [2, 0, -1, ...] gives 2. No
            // saved quests, or no saved timer, forces a new set.
            if (numQuestsInArray == 0 || !timerHadExistingData)
            {
                // doesn't have data
                createNewQuests = true;
            }

            if (createNewQuests)
            {
                // create new quests
                // The old day's slots (their claimed flags too) are cleared first, as CreateNewDailyQuests does.
                ClearQuestPrefs();
                CreateDailyQuests();
            }
            else
            {
                // load old quests
                LoadDailyQuests(questTypes);
            }
        }

        public void CreateNewDailyQuests()
        {
            // Slots are cleared and the level is refreshed before the old quests' extra data is
            // removed and the new ones are created.
            ClearQuestPrefs();
            currentPlayerLevel = oversightModel.PlayerXpBank.PlayerLevel;

            // clear quest data
            foreach (Quest quest in currentQuestList)
            {
                // This removes data each quest type keeps under its own keys, such as a battle
                // quest's animal.
                DailyQuestFactory.ClearQuestData(quest);
            }
            currentQuestList = new List<Quest>();

            // start new time event
            dailyEvent.StartAgain(DailyQuestPeriod);

            CreateDailyQuests();
            RaiseOnNewQuests();
        }

        private void CreateDailyQuests()
        {
            IList<DailyQuestDef> allPossibleQuests = DailyQuestDefCreator.CreateDailyQuestDefs(oversightModel);
            // Shuffling means a different subset of types is kept each day when there are more
            // candidates than slots.
            RandomUtility.Shuffle(allPossibleQuests);

            IList<DailyQuestDef> finalQuests = new List<DailyQuestDef>();
            for (int i = 0; i < allPossibleQuests.Count && i < NUM_SLOTS; i++)
            {
                finalQuests.Add(allPossibleQuests[i]);
            }

            // calculate reward
            int feedCostForAllQuests = DifficultyCurves.FeedCostToFinishDailyQuestsPerLevel[currentPlayerLevel];
            // The budget is split evenly with integer division. Example: 62 split over 4 quests
            // gives 15 each, and the remainder 2 is dropped.
            int feedCostPerQuest = feedCostForAllQuests / finalQuests.Count;
            for (int i = 0; i < finalQuests.Count; i++)
            {
                currentQuestList.Add(DailyQuestFactory.CreateDailyQuest(i, finalQuests[i], feedCostPerQuest));
            }

            // Each new chest starts at 0 completed out of the number of quests just created.
            CurrentQuestChest = DailyChestBank.CreateDailyChest(completedDailyQuests: 0, totalDailyQuests: currentQuestList.Count);

            SaveDailyQuests();
        }

        private void SaveDailyQuests()
        {
            // save the quest types for each index
            int[] questTypes = new int[NUM_SLOTS];
            for (int i = 0; i < currentQuestList.Count; i++)
            {
                // Each quest was created with its slot number as its index, so position i in the
                // list matches slot i.
                questTypes[i] = (int)currentQuestList[i].Type;
            }
            // remaining slots filled with -1
            for (int i = currentQuestList.Count; i < NUM_SLOTS; i++)
            {
                // -1 marks an empty slot. Both GetNumQuestsInArray and LoadDailyQuests depend on
                // it.
                questTypes[i] = -1;
            }
            PlayerPrefsX.SetIntArray(PrefsPrefix + QUEST_TYPES, questTypes);

            // save current quests
            SaveCurrentQuestsToPrefs();
        }

        private void LoadDailyQuests(int[] questTypes)
        {
            for (int i = 0; i < questTypes.Length; i++)
            {
                // Empty slots are skipped, but i stays the slot number, so reqQuantities and
                // currentProgress are read at the matching positions.
                if (questTypes[i] != -1)
                {
                    QuestType type = (QuestType)questTypes[i];
                    currentQuestList.Add(DailyQuestFactory.LoadDailyQuest(i, type, reqQuantities[i], currentProgress[i]));
                }
            }
            
            // Chest progress after a reload is the number of quests already claimed.
            int completedDailyQuests = GetNumClaimedQuests();
            CurrentQuestChest = DailyChestBank.LoadDailyChest(completedDailyQuests, totalDailyQuests: currentQuestList.Count);
        }

        private int GetNumQuestsInArray(int[] quests)
        {
            for (int i = 0; i < NUM_SLOTS; i++)
            {
                if (quests[i] == -1)
                {
                    // Returns the number of slots filled before the first -1, or NUM_SLOTS if none
                    // is empty.
                    return i;
                }
            }
            return NUM_SLOTS;
        }

        private void OnLevelUp(object sender, IntIdEventArgs args)
        {
            // The event's ID carries the new player level.
            currentPlayerLevel = args.ID;
        }
    }
}
