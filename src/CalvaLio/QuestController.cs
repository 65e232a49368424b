/*
 * Keeps the quest grid in step with a QuestModel that a subclass creates. Awake builds the model
 * and chest and then subscribes to the model's claim and progress events, and Start draws the
 * first panels. Each redraw destroys every panel, asks the subclass to spawn one per unclaimed
 * quest, lays the grid out again and updates the notifier mark. A claim first advances the chest
 * and then redraws.
 */
namespace CalvaLio
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Shows the model's unclaimed quests as panels in the grid, spawned again whenever a quest
    /// makes progress or is claimed; a claim also fills the chest.
    /// </summary>
    public abstract class QuestController : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField] protected QuestsUI questsUI;
        [SerializeField] protected GameObject questPanelPrefab;
        [SerializeField] protected GameObject infoButtonPrefab;
        [SerializeField] protected Vector3 infoButtonSpawnPos;
        [SerializeField] protected OversightModel oversightModel;
        [SerializeField] protected ChestController chestController;
        [SerializeField] protected MainSceneUIManager mainUI;
        [SerializeField] protected MainViewNavigator mainViewNav;
        [SerializeField] protected QuestNotifier questNotifier;
        #endregion

        protected UIGrid questsGrid;
        protected QuestChest currentQuestChest;

        public QuestModel QuestsModel { get; protected set; }

        /// <summary>
        /// The model must exist before its events can be subscribed, so InitialiseQuestsModel runs
        /// first. An override of Awake that skips base leaves the panels without event-driven
        /// redraws.
        /// </summary>
        protected virtual void Awake()
        {
            InitialiseQuestsModel();
            InitialiseQuestChest();
            QuestsModel.OnQuestClaimed += OnQuestClaimed;
            QuestsModel.OnQuestProgressed += RefreshQuestPanels;
        }

        private void Start()
        {
            // The first draw waits for Start, after Awake has built the model. Later draws come
            // only from the model's events.
            RefreshQuestPanels(this, EventArgs.Empty);
        }

        protected abstract void InitialiseQuestsModel();

        protected abstract void InitialiseQuestChest();

        protected abstract void IncreaseChestProgress();

        protected abstract void SpawnQuestPanel(Quest quest);

        protected abstract void BattleQuestGoAction(Quest quest);

        protected void RefreshQuestPanels(object sender, EventArgs args)
        {
            // Every old panel is removed first, so the grid never holds a panel for a quest that
            // has since been claimed.
            NGUITools.DestroyChildren(questsGrid.transform);
            foreach (Quest quest in QuestsModel.GetCurrentUnclaimedQuests())
            {
                SpawnQuestPanel(quest);
            }
            // The grid lays out the freshly spawned children again, so panels close up when a
            // claimed quest disappears.
            questsGrid.repositionNow = true;
            questNotifier.ShowNotificationIfPending();
        }

        protected void GoQuestAction(Quest quest)
        {
            // Only battle quests have a go action. For every other type the go button does
            // nothing.
            if (quest.Type == QuestType.BATTLE)
            {
                BattleQuestGoAction(quest);
            }
        }

        private void OnQuestClaimed(object sender, IntIdEventArgs args)
        {
            // The chest advances before the redraw, so chest and panels both reflect the claim
            // when the notifier checks again.
            IncreaseChestProgress();
            RefreshQuestPanels(sender, args);
        }
    }
}
