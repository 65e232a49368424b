/*
 * Reports whether an info tab's content has been generated and updated.
 */
namespace CalvaLio
{
    public interface IInfoTab
    {
        bool contentIsGenerated { get; }
        bool contentIsUpdated { get; }
    }
}
