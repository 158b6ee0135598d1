/*
 * Contract for an interval value tied to a vendor, service type, EHCP_EVENT notification type and
 * device type.
 */
using ElraRa.Infrastructure.Enums.AdlEventModel;

namespace ElraRa.Infrastructure.Interfaces.Api;


public interface IAlertIntervalConfig
{
    int VendorId { get; set; }
    int ServiceType { get; set; }
    EHCP_EVENT NotificationType { get; set; }
    int DeviceType { get; set; }
    int Interval { get; set; }
}
