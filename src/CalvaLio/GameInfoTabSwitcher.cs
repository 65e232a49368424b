/*
 * Switches between a character tab (index 0) and an ability tab (index 1), shows the matching
 * content, and passes the ability tab's display-start and display-finished events on to its own
 * listeners. Showing refreshes the current tab's cards. Changing tab first hides the info display
 * of the tab still held as current, then shows the new tab.
 */
using System;
using UnityEngine;

namespace CalvaLio
{
    public class GameInfoTabSwitcher : TabSwitcher
    {
        [SerializeField] private CharacterInfoUI characterInfoUI;
        [SerializeField] private AbilityInfoUI abilityInfoUI;

        [SerializeField] private CharacterInfoTab characterInfoTab;
        [SerializeField] private AbilityInfoTab abilityInfoTab;

        public Action OnPerformAbilityDisplay;
        public Action OnAbilityDisplayFinished;

        private void Start()
        {
            // These are subscribed in Start, so the popup listens to this switcher's actions
            // rather than to the ability tab directly.
            abilityInfoTab.OnPerformAbilityDisplay += RaiseOnPerformAbilityDisplay;
            abilityInfoTab.OnAbilityDisplayFinished += RaiseOnAbilityDisplayFinished;
        }

        private void RaiseOnAbilityDisplayFinished()
        {
            OnAbilityDisplayFinished?.Invoke();
        }
        
        private void RaiseOnPerformAbilityDisplay()
        {
            OnPerformAbilityDisplay?.Invoke();
        }

        protected override void ShowChildren()
        {
            if (CurrentTabIndex == 0)
            {
                ShowTabContent(0);
                // The first show makes the cards; then they are refreshed so stale data never
                // appears.
                characterInfoTab.Show();
                characterInfoTab.UpdateCharacterInfoCards();
            }
            else
            {
                // On the ability branch the cards are refreshed before the tab is shown, which is
                // the reverse of the character branch.
                ShowTabContent(1);
                abilityInfoTab.UpdateAbilityInfoCards();
                abilityInfoTab.Show();
            }

            base.ShowChildren();
        }

        public override void HideChildren()
        {
            characterInfoUI.Hide();
            abilityInfoUI.Hide();
            base.HideChildren();
        }
        
        protected override void ChangeTab(int tabNum)
        {
            // The sound plays for any tab number, but only 0 and 1 hide the old content and show
            // new content.
            SoundManager.Instance.PlayForwardButton();
            if (tabNum == 0)
            {
                HideTabInfoDisplayContent(CurrentTabIndex);
                characterInfoTab.Show();
                ShowTabContent(tabNum);
            }
            else if (tabNum == 1)
            {
                HideTabInfoDisplayContent(CurrentTabIndex);
                abilityInfoTab.Show();
                ShowTabContent(tabNum);
            }
        }

        private void HideTabInfoDisplayContent(int tabNum)
        {
            // A tab number other than 0 or 1 hides nothing.
            switch (tabNum)
            {
                case 0:
                    characterInfoTab.HideDisplayInfoContent();
                    break;
                case 1:
                    abilityInfoTab.HideDisplayInfoContent();
                    break;
            }    
        }
    }
}
