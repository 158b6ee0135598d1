/*
 * A device id with its original message and a per-event-type map of notification data; the map is
 * created once and has no setter, but its entries can change.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class DeviceNotifiedState : IDeviceNotifiedState
    {
        public int DeviceId { get; set; }
        public DeviceNotifiedStateEvents NotifiedStateEvents { get; } = new DeviceNotifiedStateEvents();
        public string OriginalMessage { get; set; }
    }
}
