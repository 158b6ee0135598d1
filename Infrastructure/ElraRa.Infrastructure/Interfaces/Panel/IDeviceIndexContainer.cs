/*
 * Result of GetDeviceActivityIndexReport: a list of dated device activity index items.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IDeviceIndexContainer
    {
        List<IDeviceActivityIndexItem> ActivityIndexData { get; set; }
    }
}
