/*
 * Hosts the game-info tabs and turns off touch-camera control while the popup is open, restoring
 * it on hide. It hides itself when an ability display starts and shows again once that display
 * finishes.
 */
using BitBenderGames;
using UnityEngine;

namespace CalvaLio
{
    public class GameInfoPopup : PopupWindow
    {
        [SerializeField] private GameInfoTabSwitcher gameInfoTabSwitcher;
        [SerializeField] private MobileTouchCamera mobileTouchCam;

        private void Awake()
        {
            gameInfoTabSwitcher.OnPerformAbilityDisplay += Hide;
            gameInfoTabSwitcher.OnAbilityDisplayFinished += Show;
        }

        protected override void ShowChildren()
        {
            mobileTouchCam.enabled = false;
            base.ShowChildren();
            gameInfoTabSwitcher.Show();
        }

        public override void Hide()
        {
            mobileTouchCam.enabled = true;
            // Both tab detail panels are closed before the base hide runs.
            gameInfoTabSwitcher.HideChildren();
            base.Hide();
        }
    }
}
