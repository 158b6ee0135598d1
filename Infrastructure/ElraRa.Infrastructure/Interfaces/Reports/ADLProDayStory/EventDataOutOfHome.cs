/*
 * One out-of-home stay, with an id, a required start and an optional end.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public class EventDataOutOfHome : IEventDataOutOfHome
{
    public int Id { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime? EndTime { get; set; }
}
