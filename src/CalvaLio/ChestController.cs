namespace CalvaLio
{
    using System.Collections.Generic;
    using System.Linq;
    using I2.Loc;
    using UnityEngine;

    /// <summary>
    /// Opens a chest: draws its prizes, gives them to the player and tells the player what they are.
    /// </summary>
    public class ChestController : MonoBehaviour
    {
        public void OpenChest(ChestType chestType)
        {
            List<Prize> prizes = PrizeResource.Instance.GetChest(chestType).RunLottery();
            foreach (Prize prize in prizes)
            {
                prize.GivePrize();
            }
            string names = string.Join(", ", prizes.Select(prize => prize.Description));
            UIFramework.Instance.ShowInfo(LocalizationManager.GetTermTranslation("ChestPrizes").Replace("{[PRIZES]}", names));
        }
    }
}
