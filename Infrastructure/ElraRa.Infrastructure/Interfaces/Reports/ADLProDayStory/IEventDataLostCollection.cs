/*
 * An add-only collection of data-lost period rows.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public interface IEventDataLostCollection
{
    void Add(IEventDataLost item);
}
