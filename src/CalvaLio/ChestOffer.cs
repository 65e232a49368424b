/*
 * Offer that tries to spend purchaseCost from purchaseSupply and opens a chest of chestType
 * through chestController only when that spend succeeds.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace CalvaLio
{
	public class ChestOffer : Offer
	{
		[SerializeField] private ChestController chestController;
		
		private Supply purchaseSupply;
		private int purchaseCost;
		private ChestType chestType;

		private ChestOfferPopup chestOfferUI;

		public virtual void Setup(ChestType chestType)
		{
		}

		public override bool Purchase()
		{
			// UseSupply's result gates the opening: a false return leaves the chest closed and
			// reports failure to the caller.
			if(purchaseSupply.UseSupply(purchaseCost)){
				chestController.OpenChest(chestType);
				return true;
			}else{
				return false;
			}
		}
	}
}
