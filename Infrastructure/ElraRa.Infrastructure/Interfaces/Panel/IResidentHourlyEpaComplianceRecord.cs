/*
 * One hour's record for a device: whether it was worn and when an alert was raised, both optional.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel;

public interface IResidentHourlyEpaComplianceRecord
{
    int DeviceId { get; set; }
    DateTime DailyHour { get; set; }
    bool? Worn { get; set; }
    DateTime? AlertRaised { get; set; }
}
