/*
 * An add-only collection of report clusters.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public interface IDailyReportClusterCollection
{
    void Add(IClusterData item);
}
