/*
 * Activity data for one index and date, with per-device items in a list that starts empty.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class DeviceActivityIndexItem : IDeviceActivityIndexItem
    {
        public int Index { get; set; }
        public DateTime Date { get; set; }
        public List<IDeviceIndexItem> DevicesIndexData { get; set; } = new List<IDeviceIndexItem>();
    }
}
