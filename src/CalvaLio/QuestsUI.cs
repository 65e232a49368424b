namespace CalvaLio
{
    using System;
    using UnityEngine;

    /// <summary>
    /// The daily quest panel: the grid of quest panels, the chest's progress and its open
    /// button, and the countdown to the next quests.
    /// </summary>
    public class QuestsUI : UIParent
    {
        #region Serialized Fields
        [SerializeField] private UILabel chestProgressLabel;
        [SerializeField] private UILabel countdownLabel;
        #endregion

        public UIGrid dailyQuestsGrid;

        public event Action OpenDailyChestEvent;

        private CountdownTimer countdown;

        /// <summary>
        /// Shows the chest's progress as completed/total quests; the bar is a label, so it always
        /// changes at once.
        /// </summary>
        public void UpdateChestProgressBar(QuestChest chest, bool instant)
        {
            chestProgressLabel.text = chest.CompletedQuests + "/" + chest.TotalQuests;
        }

        public void ShowDailyQuestCountdown(CountdownTimer timer)
        {
            countdown = timer;
        }

        public void HideDailyQuestCountdown()
        {
            countdown = null;
            countdownLabel.text = string.Empty;
        }

        private void Update()
        {
            if (countdown != null)
            {
                TimeSpan left = countdown.TimeLeft;
                countdownLabel.text = string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
            }
        }

        /// <summary>
        /// The chest button's click.
        /// </summary>
        private void OpenDailyChest()
        {
            if (OpenDailyChestEvent != null)
            {
                OpenDailyChestEvent();
            }
        }
    }
}
