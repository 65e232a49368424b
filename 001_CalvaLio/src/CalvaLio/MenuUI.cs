namespace CalvaLio
{
    /// <summary>
    /// The game's menu with its tabs, hidden until shown.
    /// </summary>
    public class MenuUI : UIParent
    {
    }
}
