using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The shop's main menu: its tabs, and in the chest tab one offer per shop chest, in ChestType
    /// order (COMMON to HERO).
    /// </summary>
    public class ShopMainMenuUIParent : UIParent
    {
        public TabSwitcher tabShopUI;

        #region Serialized Fields
        [SerializeField] private Transform chestOffersParent;
        [SerializeField] private Transform[] chestOffers;
        #endregion

        /// <summary>
        /// Scrolls the chest offers so the offer of the chest type is at the centre.
        /// </summary>
        public void GoToChestType(ChestType chestType)
        {
            chestOffersParent.localPosition = -chestOffers[(int)chestType].localPosition;
        }
    }
}
