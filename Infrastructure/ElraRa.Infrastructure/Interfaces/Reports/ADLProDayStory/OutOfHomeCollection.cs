namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

/// <summary>The out-of-home stays of a report window, in the order they were added.</summary>
public class OutOfHomeCollection : List<IEventDataOutOfHome>, IOutOfHomeCollection
{
}
