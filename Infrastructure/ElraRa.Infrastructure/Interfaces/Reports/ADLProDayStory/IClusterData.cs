/*
 * An event with cluster data added: ISpan, a minimum duration in minutes, original times and an
 * optional association id.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public interface IClusterData : IEventData
{
    double ISpan { get; set; }
    int MinmumDurationMinute { get; set; }
    DateTime OriginalStartTime { get; set; }
    DateTime? OriginalEndTime { get; set; }
    Guid? AssociationId { get; set; }
}
