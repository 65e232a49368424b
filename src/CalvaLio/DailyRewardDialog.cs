/*
 * Shows and pays out the timed free-currency drop. Awake finds the DailyRewardController on the
 * same object, so Claim and ShowChildren depend on Awake having run first. Showing refreshes the
 * grid and drop amounts before animating the children in. Claiming pays both currencies, marks the
 * daily reward claimed, restarts the drop timer and hides the dialog.
 */
namespace CalvaLio
{
    using UnityEngine;

    public class DailyRewardDialog : UIParent
    {
        public OversightModel oversightModel;
        private DailyRewardController dailyRewards;
        public DailyRewardTimer dropTimer;
        public UILabel description;
        public UILabel horseshoeAmount;
        public UILabel gemAmount;

        /// <summary>
        /// Amounts are recomputed from the current player level, so they match what ShowChildren
        /// displayed only if the level has not changed since.
        /// </summary>
        public void Claim()
        {
            // The horseshoe drop is credited to the Gold supply.
            SupplyContainer.Instance.Gold.AddSupply(this.GetHorseshoeDropAmount(), true);
            SupplyContainer.Instance.Gems.AddSupply(this.GetGemDropAmount(), true);
            this.dailyRewards.ClaimReward();
            this.dropTimer.SetNewDropTime();
            base.Hide();
        }

        private int GetGemDropAmount()
        {
            // PlayerLevel indexes the curve array directly and must be within its bounds, so level
            // 4 reads the fifth entry.
            return DifficultyCurves.GemDropForLevel[this.oversightModel.PlayerXpBank.PlayerLevel];
        }

        private int GetHorseshoeDropAmount()
        {
            return DifficultyCurves.HorseshoeDropForLevel[this.oversightModel.PlayerXpBank.PlayerLevel];
        }

        protected override void HideChildren()
        {
            UIFramework.Instance.MoveOutChildren(base.transform, null);
        }

        private void SetDailyRewards()
        {
            this.dailyRewards.UpdateGrid();
        }

        private void SetDescription()
        {
            // The float 5 concatenates as "5", giving "Come back every 5 hours for free
            // currency!".
            this.description.text = "Come back every " + 5f + " hours for free currency!";
        }

        private void SetDropAmounts()
        {
            this.horseshoeAmount.text = this.GetHorseshoeDropAmount().ToString();
            this.gemAmount.text = this.GetGemDropAmount().ToString();
        }

        protected override void ShowChildren()
        {
            // Values are refreshed before the 0.25 move-in so the children appear with current
            // data.
            this.SetDailyRewards();
            this.SetDropAmounts();
            UIFramework.Instance.MoveInChildren(base.transform, 0.25f, null);
        }

        protected override void Start()
        {
            base.Start();
            this.SetDescription();
        }
        
        protected override void Awake()
        {
            base.Awake();
            this.dailyRewards = base.GetComponent<DailyRewardController>();
        }
    }
}
