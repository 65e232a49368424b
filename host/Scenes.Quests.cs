using UnityEngine;

namespace CalvaLio.Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The daily quests: the "Quests" panel (hidden until Open Quests shows it) with its
        /// controller, quest grid, chest progress, Open Chest and Close Quests buttons and
        /// countdown; the quest panel prefab with its ClaimButton and GoButton; the wolf-level
        /// quest's info button prefab; the chest controller; and the quests button's notification.
        /// </summary>
        private static void BuildQuests()
        {
            Transform uiRoot = GameObject.Find("UI Root").transform;
            OversightModel model = Object.FindObjectOfType<OversightModel>();
            GameObject panel = Engine.Prefab("Quest Panel");
            QuestPanel questPanel = panel.AddComponent<QuestPanel>()
                .Set("descriptionLabel", Create<UILabel>("Quest Description", panel.transform).gameObject.AddComponent<DynamicLocalizedUILabel>())
                .Set("progressLabel", Create<UILabel>("Quest Progress", panel.transform))
                .Set("xpLabel", Create<UILabel>("Quest XP", panel.transform).gameObject.AddComponent<DynamicLocalizedUILabel>());
            questPanel.claimButton = Create<UIButton>("ClaimButton", panel.transform);
            questPanel.goButton = Create<UIButton>("GoButton", panel.transform);
            GameObject infoButton = Engine.Prefab("Info Button");
            infoButton.AddComponent<UIButton>();

            QuestsUI ui = Create<QuestsUI>("Quests", uiRoot);
            ui.dailyQuestsGrid = Create<UIGrid>("Quest Grid", ui.transform);
            ui.dailyQuestsGrid.cellWidth = 400f;
            ui.Set("chestProgressLabel", Create<UILabel>("Chest Progress", ui.transform)).Set("countdownLabel", Create<UILabel>("Quest Countdown", ui.transform));
            Button("Open Chest", ui.transform, ui, "OpenDailyChest");
            Button("Close Quests", ui.transform, ui, "Hide");
            HidePanelChildren(ui.transform);

            UIButton openButton = Button("Open Quests", uiRoot, ui, "Show");
            GameObject notification = Create("Quest Notification", openButton.transform);
            notification.SetActive(false);
            QuestNotifier notifier = openButton.gameObject.AddComponent<QuestNotifier>().Set("notification", notification);

            DailyQuestController controller = ui.gameObject.AddComponent<DailyQuestController>()
                .Set("questsUI", ui).Set("questPanelPrefab", panel).Set("infoButtonPrefab", infoButton)
                .Set("infoButtonSpawnPos", new Vector3(150f, 0f, 0f)).Set("oversightModel", model)
                .Set("chestController", Create<ChestController>("Chest")).Set("mainUI", Object.FindObjectOfType<MainSceneUIManager>())
                .Set("mainViewNav", Object.FindObjectOfType<MainViewNavigator>()).Set("questNotifier", notifier);
            notifier.Set("questController", controller);
            model.Set("dailyQuestController", controller);
        }
    }
}
