/*
 * One out-of-home stay, with an id, a start and an optional end.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public interface IEventDataOutOfHome
{
    int Id { get; set; }
    DateTime StartTime { get; set; }
    DateTime? EndTime { get; set; }
}
