using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// A UIParent with tabs: a tab's button shows that tab's content and moves the other tabs'
    /// contents out; shown again, it opens on the current tab.
    /// </summary>
    public class TabSwitcher : UIParent
    {
        #region Serialized Fields
        [SerializeField] private TabInfo[] tabs;
        #endregion

        public int CurrentTabIndex { get; private set; }

        protected override void Awake()
        {
            base.Awake();
            for (int i = 0; i < tabs.Length; i++)
            {
                int tabNum = i;
                EventDelegate.Add(tabs[i].tabButton.onClick, () => ChangeTab(tabNum));
            }
        }

        /// <summary>
        /// Makes the tab the current one, also while hidden, so the switcher shows it.
        /// </summary>
        public void ChangeTabIndex(int tabNum)
        {
            ShowTabContent(tabNum);
        }

        protected virtual void ChangeTab(int tabNum)
        {
            ShowTabContent(tabNum);
        }

        protected void ShowTabContent(int tabNum)
        {
            CurrentTabIndex = tabNum;
            for (int i = 0; i < tabs.Length; i++)
            {
                if (i == tabNum)
                {
                    UIFramework.Instance.MoveIn(tabs[i].tabContent);
                }
                else
                {
                    UIFramework.Instance.MoveOut(tabs[i].tabContent);
                }
            }
        }

        protected override void ShowChildren()
        {
            base.ShowChildren();
            ShowTabContent(CurrentTabIndex);
        }

        public new virtual void HideChildren()
        {
            base.HideChildren();
        }
    }
}
