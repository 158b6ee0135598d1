/*
 * The data recorded for one event type on a device: update time, optional sequence, optional
 * alert-sent time, the event type and a status string.
 */
using ElraRa.Infrastructure.Enums.AdlEventModel;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class DeviceNotifiedStateEventData
    {
        public DateTime UpdatedUtc { get; set; }
        public long? Sequence { get; set; }
        public DateTime? AlertSentUtc { get; set; }
        public EHCP_EVENT EventType { get; set; }
        public string Status { get; set; }
    }
}
