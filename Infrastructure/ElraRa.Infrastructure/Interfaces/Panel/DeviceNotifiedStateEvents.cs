using ElraRa.Infrastructure.Enums.AdlEventModel;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class DeviceNotifiedStateEvents : Dictionary<EHCP_EVENT, DeviceNotifiedStateEventData>
    {
        /// <summary>
        /// The time the event was last notified, or null when it never was.
        /// </summary>
        public DateTime? GetNotifiedTimeFor(EHCP_EVENT eventType) => TryGetValue(eventType, out var data) ? data.UpdatedUtc : null;
    }
}
