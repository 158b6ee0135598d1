/*
 * An add-only collection of report activity events.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public interface IDailyReportActivityCollection
{
    void Add(IEventData item);
}
