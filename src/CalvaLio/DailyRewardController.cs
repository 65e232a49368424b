using System.Collections.Generic;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The daily reward calendar: each claim gives the next day's reward, starting over after the
    /// last day. The day to claim next is saved in the prefs.
    /// </summary>
    public class DailyRewardController : MonoBehaviour
    {
        private const string NEXT_DAY_KEY = "DailyRewardNextDay";

        private static readonly DayReward[] calendar =
        {
            new DayReward(1, DayRewardType.MEAT, 50),
            new DayReward(2, DayRewardType.GEM, 5),
            new DayReward(3, DayRewardType.MEAT, 100),
            new DayReward(4, DayRewardType.GEM, 10),
            new DayReward(5, DayRewardType.HORSE, 33),
        };

        #region Serialized Fields
        [SerializeField] private UIGrid grid;
        [SerializeField] private GameObject prizePanelPrefab;
        [SerializeField] private Color claimedColour = Color.gray;
        [SerializeField] private Color todayColour = Color.green;
        [SerializeField] private Color laterColour = Color.white;
        #endregion

        private readonly List<DailyPrizePanel> panels = new List<DailyPrizePanel>();

        private int Today
        {
            get { return PlayerPrefs.GetInt(NEXT_DAY_KEY, 0); }
        }

        /// <summary>
        /// One prize panel per day in the grid (made on first use), coloured as claimed, today's or
        /// later.
        /// </summary>
        public void UpdateGrid()
        {
            for (int day = 0; day < calendar.Length; day++)
            {
                if (day == panels.Count)
                {
                    panels.Add(NGUITools.AddChild(grid.gameObject, prizePanelPrefab).GetComponent<DailyPrizePanel>());
                }
                panels[day].SetReward(calendar[day]);
                panels[day].SetBackgroundColour(day < Today ? claimedColour : day == Today ? todayColour : laterColour);
            }
            grid.Reposition();
        }

        public void ClaimReward()
        {
            DayReward reward = calendar[Today];
            switch (reward.Type)
            {
                case DayRewardType.MEAT:
                    SupplyContainer.Instance.Meat.AddSupply(reward.Value);
                    break;

                case DayRewardType.GEM:
                    SupplyContainer.Instance.Gems.AddSupply(reward.Value);
                    break;

                case DayRewardType.HORSE:
                    HabitatController.Instance.AddWolf(reward.Value, Personality.Alpha);
                    break;
            }
            PlayerPrefs.SetInt(NEXT_DAY_KEY, (Today + 1) % calendar.Length);
        }
    }
}
