/*
 * A UIParent that adds no behaviour beyond what UIParent gives.
 */
namespace CalvaLio
{
    public class MenuUI : UIParent
    {
    }
}
