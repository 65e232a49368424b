namespace CalvaLio
{
    /// <summary>
    /// The shop's view, holding the shop's main menu.
    /// </summary>
    public class ShopView : UIView
    {
        public ShopMainMenuUIParent shopUI;
    }
}
