namespace CalvaLio
{
    /// <summary>
    /// A view of the main UI, as shown to its IViewObjects.
    /// </summary>
    public class UIView
    {
    }
}
