/*
 * A list of report activities that also meets the add-only collection interface.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public class DailyReportActivityCollection : List<IEventData>, IDailyReportActivityCollection
{
}
