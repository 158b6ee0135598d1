/*
 * A plain implementation of one raw activity row. The start, end, duration, group id and signal id
 * can each be null.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Reports;

public class RawActivityRecord : IRawActivityRecord
{
    public int Id { get; set; }
    public int CpId { get; set; }
    public ActivityType ActivityType { get; set; }
    public DateTime? Started { get; set; }
    public DateTime? Ended { get; set; }
    public double? Duration { get; set; }
    public int? ActivityGroupId { get; set; }
    public int? ActivitySignalId { get; set; }
    public int DeviceId { get; set; }
    public string DeviceLabel { get; set; }
}
