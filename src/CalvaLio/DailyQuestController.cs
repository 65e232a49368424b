/*
 * Runs the daily quest panel in the UI on top of QuestController, backed by a DailyQuestModel. It
 * shows chest progress and the countdown to the next set, and spawns one panel per quest with
 * either a claim button or a go button. While enabled, a coroutine checks the countdown every half
 * second. When the countdown ends, it hides the countdown if a chest is waiting, or otherwise asks
 * the model for new quests, and the model's OnNewQuests event then rebuilds the chest and the
 * panels. FinishedBattle and FinishedHunt add one to matching unclaimed quests.
 */
namespace CalvaLio
{
    using UnityEngine;
    using System.Collections;
    using System;

    public class DailyQuestController : QuestController
    {
        private CountdownTimer dailyTimer;

        protected override void Awake()
        {
            base.Awake();

            QuestsModel.OnNewQuests += OnNewQuests;
            questsUI.OpenDailyChestEvent += OpenChest;
            questsGrid = questsUI.dailyQuestsGrid;
        }

        private void OnEnable()
        {
            StartCoroutine(CheckIfDailyQuestTimerIsFinished());
        }

        private IEnumerator CheckIfDailyQuestTimerIsFinished()
        {
            yield return new WaitForSeconds(0.5f);

            // dailyTimer is assigned in InitialiseQuestChest, which must have run before this
            // check.
            if (dailyTimer.HasFinished())
            {
                // An earned chest that hasn't been opened holds back new quests: only the
                // countdown is hidden, and the check repeats until the chest is opened.
                if (DailyChestBank.ChestAvailable())
                {
                    // hide countdown
                    questsUI.HideDailyQuestCountdown();
                }
                else
                {
                    ((DailyQuestModel)QuestsModel).CreateNewDailyQuests();
                }
            }

            // check again in 0.5 sec
            StartCoroutine(CheckIfDailyQuestTimerIsFinished());
        }

        protected override void InitialiseQuestsModel()
        {
            QuestsModel = new DailyQuestModel(oversightModel);
        }

        protected override void InitialiseQuestChest()
        {
            DailyQuestModel dailyQuestModel = (DailyQuestModel)QuestsModel;
            
            currentQuestChest = dailyQuestModel.CurrentQuestChest;
            // The new chest is taken from the model each time, because CreateNewDailyQuests
            // replaces CurrentQuestChest.
            questsUI.UpdateChestProgressBar(currentQuestChest, instant: true);

            // countdown
            dailyTimer = dailyQuestModel.GetCountdownTimer();
            if (!dailyTimer.HasFinished())
            {
                questsUI.ShowDailyQuestCountdown(dailyQuestModel.GetCountdownTimer());
            }
            else
            {
                questsUI.HideDailyQuestCountdown();
            }
        }

        private void OnNewQuests(object sender, EventArgs args)
        {
            // The chest and countdown are refreshed before the panels, since a new quest set comes
            // with a new chest and timer.
            InitialiseQuestChest();
            RefreshQuestPanels(sender, args);
        }

        protected override void IncreaseChestProgress()
        {
            // When IncreaseProgress returns true, the chest is flagged available in prefs. That
            // flag then makes the timer check pause new quests until the chest is opened.
            if (currentQuestChest.IncreaseProgress())
            {
                DailyChestBank.SetChestAvailable();
            }
            questsUI.UpdateChestProgressBar(currentQuestChest, instant: true);
        }

        protected override void SpawnQuestPanel(Quest quest)
        {
            // The XP shown is based on the player's level when the panel is spawned, not when the
            // quest was created.
            int level = oversightModel.PlayerXpBank.PlayerLevel;
            int xpReward = DifficultyCurves.GetXpPerQuest(level);

            GameObject qpObj = NGUITools.AddChild(questsGrid.gameObject, questPanelPrefab);
            QuestPanel qp = qpObj.GetComponent<QuestPanel>();
            qp.transform.SetAsLastSibling();
            qp.SetQuest(quest, xpReward);
            SpawnInfoButtonIfNeeded(qp, quest);

            // daily quests have two buttons: claim or go
            bool isClaim = QuestsModel.IsQuestClaimable(quest.Index);
            // Which button gets wired is decided only when the panel is spawned, so a panel must
            // be spawned again to switch from go to claim.
            if (isClaim)
            {
                EventDelegate.Add(qp.claimButton.onClick, () => ClaimQuest(quest.Index));
            }
            else
            {
                EventDelegate.Add(qp.goButton.onClick, () => GoQuestAction(quest));
            }
        }

        private void SpawnInfoButtonIfNeeded(QuestPanel questPanel, Quest quest)
        {
            // Only WOLF_LEVEL panels get the extra info button, placed at infoButtonSpawnPos.
            if (quest.Type == QuestType.WOLF_LEVEL)
            {
                GameObject infoButtonWolf = NGUITools.AddChild(questPanel.gameObject, infoButtonPrefab);
                UIButton infoButton = infoButtonWolf.GetComponent<UIButton>();
                infoButton.transform.localPosition = infoButtonSpawnPos;
                EventDelegate.Add(infoButton.onClick, () => oversightModel.ShowHorseLevelQuestInfo());
            }
        }

        private void ClaimQuest(int questIndex)
        {
            SoundManager.Instance.PlayGainXP();
            QuestsModel.ClaimQuest(questIndex);
        }

        // chest icon

        private void OpenChest()
        {
            // The CanOpen check makes taps on a chest that can't be opened do nothing.
            if (currentQuestChest.CanOpen())
            { 
                questsUI.Hide();
                chestController.OpenChest(currentQuestChest.ChestType);
                // This saves the opened state and clears the available flag, which lets the timer
                // check create new quests once the day has ended.
                DailyChestBank.SetChestOpened(currentQuestChest);
                questsUI.UpdateChestProgressBar(currentQuestChest, instant: true);
            }
        }

        // battle quest

        public void FinishedBattle(AnimalType battleAnimal)
        {
            // Every unclaimed battle quest for this animal moves up by one, and a pending
            // notification is shown for each match.
            foreach (Quest quest in QuestsModel.GetCurrentUnclaimedQuests())
            {
                if (quest is BattleDailyQuest)
                {
                    BattleDailyQuest battleQuest = (BattleDailyQuest)quest;
                    if (battleQuest.AnimalToBattle == battleAnimal)
                    {
                        QuestsModel.CheckQuantityMet(quest, quest.Progress + 1);
                        questNotifier.ShowNotificationIfPending();
                    }
                }
            }
        }

        // hunt quest

        public void FinishedHunt(PreyType prey)
        {
            foreach (Quest quest in QuestsModel.GetCurrentUnclaimedQuests())
            {
                if (quest is HuntDailyQuest && ((HuntDailyQuest)quest).AnimalToHunt == prey)
                {
                    QuestsModel.CheckQuantityMet(quest, quest.Progress + 1);
                    questNotifier.ShowNotificationIfPending();
                }
            }
        }

        protected override void BattleQuestGoAction(Quest quest)
        {
            questsUI.Hide();
            mainUI.ChangeView(ViewNames.Main);

            BattleDailyQuest battleQuest = (BattleDailyQuest)quest;
            // The tag is the enum member's name, so AnimalType.Bull is looked up as tag "Bull". If
            // no tagged object is found, the camera is left where it is.
            string goalTag = battleQuest.AnimalToBattle.ToString();
            GameObject goalAnimal = oversightModel.CurrentWolfTransform.FindClosestGameObjectWithTag(goalTag);
            if (goalAnimal != null)
            {
                mainViewNav.MoveToLookAt(goalAnimal.transform);
            }
        }
    }
}
