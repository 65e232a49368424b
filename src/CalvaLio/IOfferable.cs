/*
 * An offer with a bool-returning Purchase and an integer group ID.
 */
namespace CalvaLio
{
    public interface IOfferable
    {
        bool Purchase();
        int GroupID { get; }
    }
}
