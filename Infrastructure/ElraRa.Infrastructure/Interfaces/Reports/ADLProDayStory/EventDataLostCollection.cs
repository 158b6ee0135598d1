/*
 * A list of data-lost rows that also meets the add-only collection interface.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public class EventDataLostCollection : List<IEventDataLost>, IEventDataLostCollection
{
}
