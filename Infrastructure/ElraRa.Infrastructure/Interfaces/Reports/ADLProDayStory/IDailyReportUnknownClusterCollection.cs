/*
 * An add-only collection of unknown-location clusters.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public interface IDailyReportUnknownClusterCollection
{
    void Add(IEventDataUnknown item);
}
