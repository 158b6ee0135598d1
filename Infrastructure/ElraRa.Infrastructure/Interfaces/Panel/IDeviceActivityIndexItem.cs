/*
 * One dated, indexed activity entry holding the per-device index items for that entry.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IDeviceActivityIndexItem
    {
        int Index { get; set; }
        DateTime Date { get; set; }
        List<IDeviceIndexItem> DevicesIndexData { get; set; }
    }
}
