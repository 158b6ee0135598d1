/*
 * A plain list of batch item messages, adding nothing to List.
 */
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.Infrastructure.Entites.BatchFiles
{
    public class PanelBatchCommandJobBatchItemForMessageCollection : List<IPanelBatchCommandJobBatchItemForMessage>, IPanelBatchCommandJobBatchItemForMessageCollection
    {
    }
}
