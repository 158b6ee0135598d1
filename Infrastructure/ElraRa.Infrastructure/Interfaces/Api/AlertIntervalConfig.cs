using ElraRa.Infrastructure.Enums.AdlEventModel;

namespace ElraRa.Infrastructure.Interfaces.Api
{
    /// <summary>
    /// Plain property holder; VendorId, ServiceType and DeviceType are raw ints, not enums.
    /// </summary>
    public class AlertIntervalConfig : IAlertIntervalConfig
    {
        public int VendorId { get; set; }
        public int ServiceType { get; set; }
        public EHCP_EVENT NotificationType { get; set; }
        public int DeviceType { get; set; }
        public int Interval { get; set; }
    }
}
