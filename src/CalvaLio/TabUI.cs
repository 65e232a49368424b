using UnityEngine;

namespace CalvaLio
{
    public class TabUI : MonoBehaviour
    {
        #region Serialized Fields
        [SerializeField] private GameObject[] tabs;
        #endregion

        /// <summary>
        /// Makes the tab the one whose content shows, without moving anything in, so a hidden menu
        /// opens on it.
        /// </summary>
        public void ChangeTabWhileHidden(int tab)
        {
            for (int t = 0; t < tabs.Length; t++)
            {
                tabs[t].SetActive(t == tab);
            }
        }
    }
}
