/*
 * Activity record for a panel device, with start and end times, duration, activity type, status
 * and sequence.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PoSARecords
{
    public long Id { get; set; }

    public int CpId { get; set; }

    public int DeviceId { get; set; }

    public DateTime? Started { get; set; }

    public DateTime? Ended { get; set; }

    /// <summary>
    /// Nullable double, stored with the start and end times rather than computed here.
    /// </summary>
    public double? Duration { get; set; }

    public int ActivityTypeId { get; set; }

    public int StatusId { get; set; }

    public int Sequence { get; set; }

    public DateTime? ServerReported { get; set; }

    /// <summary>
    /// UTC start and end times, kept beside the local Started and Ended values.
    /// </summary>
    public DateTime? StartedUtc { get; set; }

    public DateTime? EndedUtc { get; set; }

    public DateTime? CreatedUtc { get; set; }

    public DateTime? UpdatedUtc { get; set; }

    /// <summary>
    /// Optional ids of the files that reported the start and the end.
    /// </summary>
    public int? StartFileId { get; set; }

    public int? EndFileId { get; set; }
}
