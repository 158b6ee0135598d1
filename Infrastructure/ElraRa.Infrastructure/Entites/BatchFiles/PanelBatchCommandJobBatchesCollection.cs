/*
 * A plain list of panel batch command job batch items.
 */
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.Infrastructure.Entites.BatchFiles
{
    public class PanelBatchCommandJobBatchesCollection : List<IPanelBatchCommandJobBatchItem>, IPanelBatchCommandJobBatchesCollection
    {
    }
}
