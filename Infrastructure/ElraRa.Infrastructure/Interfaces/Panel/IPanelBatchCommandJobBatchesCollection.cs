/*
 * A list of batch command job items, given its own collection type.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelBatchCommandJobBatchesCollection : IList<IPanelBatchCommandJobBatchItem>
    {
    }
}
