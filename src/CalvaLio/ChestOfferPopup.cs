/*
 * Popup for a chest offer that exposes two Actions for its view-contents and buy buttons. Each
 * Action is raised through a private helper that skips the call when nothing is subscribed. The
 * name, description and chest-spawn setters have empty bodies.
 */
using System;
using UnityEngine;

namespace CalvaLio
{
    public class ChestOfferPopup : MonoBehaviour
    {
        public Action OnViewContentsButtonPressed;
        public Action OnBuyChestButtonPressed;

        [SerializeField] private Transform chestSpawnParent;
        [SerializeField] private DynamicLocalizedUILabel chestNameLabel;
        [SerializeField] private DynamicLocalizedUILabel chestDescriptionLabel;
        [SerializeField] private UIButton viewContentsButton;
        [SerializeField] private UIButton buyChestButton;
       
        void Start()
        {
        }

        public void SetChestName(string chestNameTerm)
        {

        }

        public void SetChestDescriptionTerm(string chestDescriptionTerm)
        {

        }

        public void SpawnChestToParent(GameObject chestPrefab)
        {

        }
       
        /// <summary>
        /// The null check matters because invoking an Action with no subscribers throws
        /// NullReferenceException.
        /// </summary>
        private void RaiseOnViewContentButtonPressed()
		{
			if (OnViewContentsButtonPressed != null)
				OnViewContentsButtonPressed();
		}
        
        private void RaiseOnBuyChestButtonPressed()
		{
			if (OnBuyChestButtonPressed != null)
				OnBuyChestButtonPressed();
		}
    }
}
