/*
 * Five integer settings, scoped by vendor, service, notification and device type, plus an
 * Interval; all default to 0.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public class AlertFilterConfiguration
    {
        public int VendorId { get; set; }
        public int ServiceType { get; set; }
        public int NotificationType { get; set; }
        public int DeviceType { get; set; }
        public int Interval { get; set; }
    }
}
