/*
 * A list of batch command panel data items, given its own collection type.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IBatchPanelsCollection : IList<IBatchCommandPanelData>
    {
    }
}
