/*
 * A list of report clusters that also meets the add-only collection interface.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public class DailyReportClusterCollection : List<IClusterData>, IDailyReportClusterCollection
{
}
