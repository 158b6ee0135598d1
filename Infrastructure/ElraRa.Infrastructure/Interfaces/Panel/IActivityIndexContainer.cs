/*
 * A contract for a settable list of activity index items.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IActivityIndexContainer
    {
        List<IActivityIndexItem> ActivityIndexData { get; set; }
    }
}
