namespace CalvaLio
{
    /// <summary>
    /// One of the main scene's screens, shown and hidden by MainSceneUIManager.
    /// </summary>
    public class UIView : UIParent
    {
        public ViewNames viewName;
    }
}
