/*
 * One raw activity row: its id, CpId, device and label, and activity type. The start, end,
 * duration, group id and signal id can each be null on their own.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Reports;


public interface IRawActivityRecord
{
    int Id { get; set; }
    int CpId { get; set; }
    ActivityType ActivityType { get; set; }
    DateTime? Started { get; set; }
    DateTime? Ended { get; set; }
    double? Duration { get; set; }
    int? ActivityGroupId { get; set; }
    int? ActivitySignalId { get; set; }
    int DeviceId { get; set; }
    string DeviceLabel { get; set; }
}
