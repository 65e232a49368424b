/*
 * Builds the supply container with its gold, gems and meat supplies, and the daily reward dialog
 * with its prize panel prefab, labels and buttons. The dialog is given the model, its drop timer
 * and its reward controller. The timer and controller are given the dialog and grid in turn. Claim
 * and Close are created inside the dialog before HidePanelChildren runs on it, while the opener is
 * placed under UI Root after that call, so it stays visible.
 */
using UnityEngine;

namespace CalvaLio.Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The player's supplies, and the daily reward dialog (hidden until Open Daily Reward shows
        /// it, when its drop timer lets it): its reward controller, drop timer, grid with the prize
        /// panel prefab, drop amount labels, and the Claim and Close buttons.
        /// </summary>
        private static void BuildDailyReward()
        {
            Transform supplies = Create<SupplyContainer>("Supplies").transform;
            // Each supply is a child of the container named after its currency, e.g. Meat Supply,
            // the name the feedback asker looks up.
            supplies.GetComponent<SupplyContainer>().Set("gold", CreateSupply(CurrencyName.Gold, supplies)).Set("gems", CreateSupply(CurrencyName.Gems, supplies)).Set("meat", CreateSupply(CurrencyName.Meat, supplies));

            GameObject panel = Engine.Prefab("Prize Panel");
            // The prize panel is a prefab handed to the reward controller together with the grid
            // it is used with.
            DailyPrizePanel prize = panel.AddComponent<DailyPrizePanel>();
            prize.background = Create<UISprite>("Background", panel.transform);
            prize.dayLabel = Create<UILabel>("Day", panel.transform).gameObject.AddComponent<DynamicLocalizedUILabel>();
            prize.rewardLabel = Create<UILabel>("Reward", panel.transform).gameObject.AddComponent<DynamicLocalizedUILabel>();
            prize.rewardIcon = Create<UISprite>("Icon", panel.transform);
            prize.rewardSpawnPos = Create("Reward Spawn", panel.transform).transform;

            Transform uiRoot = GameObject.Find("UI Root").transform;
            DailyRewardDialog dialog = Create<DailyRewardDialog>("DailyReward", uiRoot);
            dialog.oversightModel = GameObject.Find("Model").GetComponent<OversightModel>();
            // The timer is given the dialog back, so dialog and timer refer to each other.
            dialog.dropTimer = dialog.gameObject.AddComponent<DailyRewardTimer>().Set("dialog", dialog);
            UIGrid grid = Create<UIGrid>("Prize Grid", dialog.transform);
            dialog.gameObject.AddComponent<DailyRewardController>().Set("grid", grid).Set("prizePanelPrefab", panel);
            dialog.description = Create<UILabel>("Description", dialog.transform);
            // The horseshoeAmount field gets the label named Gold Drop.
            dialog.horseshoeAmount = Create<UILabel>("Gold Drop", dialog.transform);
            dialog.gemAmount = Create<UILabel>("Gem Drop", dialog.transform);
            Button("Claim", dialog.transform, dialog, "Claim");
            Button("Close Daily Reward", dialog.transform, dialog, "Hide");
            HidePanelChildren(dialog.transform);
            // The opener is created after HidePanelChildren and under UI Root rather than the
            // dialog, so hiding the dialog leaves it showing.
            Button("Open Daily Reward", uiRoot, dialog, "Show");
        }

        private static Supply CreateSupply(CurrencyName currency, Transform supplies)
        {
            // The gain sound is a clip named gain plus the currency, e.g. gainGold.
            return Create<Supply>(currency + " Supply", supplies).Set("currency", currency).Set("gainSound", new AudioClip { name = "gain" + currency });
        }
    }
}
