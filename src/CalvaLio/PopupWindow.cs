namespace CalvaLio
{
    /// <summary>
    /// A UIParent that knows whether it is showing.
    /// </summary>
    public class PopupWindow : UIParent
    {
        public bool showing { get; private set; }

        protected override void ShowChildren()
        {
            showing = true;
            base.ShowChildren();
        }

        protected override void HideChildren()
        {
            showing = false;
            base.HideChildren();
        }
    }
}
