/*
 * Notification state of one device; the events are read-only and the raw message is kept
 * alongside.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IDeviceNotifiedState
    {
        int DeviceId { get; set; }
        DeviceNotifiedStateEvents NotifiedStateEvents { get; }
        string OriginalMessage { get; set; }
    }
}
