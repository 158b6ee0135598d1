/*
 * A list of unknown-location clusters that also meets the add-only collection interface.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public class DailyReportUnknownClusterCollection : List<IEventDataUnknown>, IDailyReportUnknownClusterCollection
{
}
