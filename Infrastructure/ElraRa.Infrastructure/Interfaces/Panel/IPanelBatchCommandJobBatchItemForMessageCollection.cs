/*
 * A list of those message items that also accepts a whole sequence at once through AddRange.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelBatchCommandJobBatchItemForMessageCollection : IList<IPanelBatchCommandJobBatchItemForMessage>
    {
        void AddRange(IEnumerable<IPanelBatchCommandJobBatchItemForMessage> collection);
    }
}
