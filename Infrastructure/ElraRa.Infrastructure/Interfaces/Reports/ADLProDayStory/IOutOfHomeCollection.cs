/*
 * An add-only collection of out-of-home stays.
 */
namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public interface IOutOfHomeCollection
{
    void Add(IEventDataOutOfHome item);
}
