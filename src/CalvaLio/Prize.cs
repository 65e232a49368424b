/*
 * The constructor used decides whether a prize is a resource amount or a wolf. The category then
 * steers both Description and GivePrize, and the other kind's fields keep their defaults.
 */
namespace CalvaLio
{
    using I2.Loc;

    /// <summary>
    /// Something a chest gives: an amount of gold, gems or meat, or a wolf.
    /// </summary>
    public class Prize
    {
        public readonly PrizeCategory category;
        public readonly ResourceType resourceType;
        public readonly int amount;
        public readonly int charDataID;

        public Prize(ResourceType resourceType, int amount)
        {
            category = PrizeCategory.RESOURCE;
            this.resourceType = resourceType;
            this.amount = amount;
        }

        public Prize(int charDataID)
        {
            category = PrizeCategory.WOLF;
            this.charDataID = charDataID;
        }

        public string Description
        {
            get
            {
                if (category == PrizeCategory.WOLF)
                {
                    // Puts the wolf's data name into the HORSENAME placeholder of the localized
                    // unlock text.
                    return LocalizationManager.GetTermTranslation("Unlock horseName").Replace("{[HORSENAME]}", CharacterDataContainer.GetCharacterData(charDataID).Name);
                }
                // For example, 50 GOLD reads as 50 followed by the translation of the term named
                // GOLD.
                return amount + " " + LocalizationManager.GetTermTranslation(resourceType.ToString());
            }
        }

        public void GivePrize()
        {
            if (category == PrizeCategory.WOLF)
            {
                // A prize wolf always joins with the Alpha personality, which also raises the
                // habitat's OnWolfAdded.
                HabitatController.Instance.AddWolf(charDataID, Personality.Alpha);
                return;
            }
            SupplyContainer supplies = SupplyContainer.Instance;
            // Any resource type other than GOLD or GEMS falls through to meat.
            Supply supply = resourceType == ResourceType.GOLD ? supplies.Gold : resourceType == ResourceType.GEMS ? supplies.Gems : supplies.Meat;
            supply.AddSupply(amount, playSound: true);
        }
    }
}
