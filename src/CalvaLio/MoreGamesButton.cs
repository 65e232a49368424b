/*
 * Makes the attached UIButton, when clicked, switch the menu tabs to tabNum while the menu is
 * hidden and then show the menu.
 */
using UnityEngine;

namespace CalvaLio
{
    public class MoreGamesButton : MonoBehaviour
    {
        public TabUI menuTabs;
        public int tabNum;

        private UIButton button;
        private MenuUI menuUI;


        private void Start()
        {
            this.button = this.GetComponent<UIButton>();
            this.menuUI = FindObjectOfType<MenuUI>();

            EventDelegate.Add(this.button.onClick, () =>
            {
                this.OpenMoreGamesTab();
            });
        }


        private void OpenMoreGamesTab()
        {
            // The tab is changed before Show so the menu opens already on tabNum.
            this.menuTabs.ChangeTabWhileHidden(this.tabNum);
            this.menuUI.Show();
        }
    }
}
