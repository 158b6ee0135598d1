/*
 * An event with cluster details added. It keeps an original start and end time beside the
 * inherited ones, and has an optional association id.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public class ClusterData : EventData, IClusterData
{
    public double ISpan { get; set; }
    public int MinmumDurationMinute { get; set; }
    public DateTime OriginalStartTime { get; set; }
    public DateTime? OriginalEndTime { get; set; }
    public Guid? AssociationId { get; set; }
}
