/*
 * Mutable implementation of IMobileApplicationPushDataTimingInfo with plain auto-properties.
 */
namespace ElraRa.Infrastructure.Interfaces.Device
{
    public class MobileApplicationPushDataTimingInfo : IMobileApplicationPushDataTimingInfo
    {
        public DateTime NowUtc { get; set; }
        public int DelayToNextRunMinutes { get; set; }
        public DateTime LastRunUtc { get; set; }
    }
}
