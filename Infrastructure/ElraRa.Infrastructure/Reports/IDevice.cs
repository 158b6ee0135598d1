/*
 * One device in a step count report; DeviceId and DeviceFamily may be null, and the other members
 * are strings.
 */
namespace ElraRa.Infrastructure.Reports;

public interface IDevice
{
    string DeviceIdentifier { get; set; }
    int? DeviceId { get; set; }
    string ActivityType { get; set; }
    string Label { get; set; }
    string DeviceType { get; set; }
    int? DeviceFamily { get; set; }
}
