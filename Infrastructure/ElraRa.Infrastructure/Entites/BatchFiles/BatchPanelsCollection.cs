/*
 * A plain list of batch command panel entries; GetFilteredPanelsAsBulk builds its bulks.
 */
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.Infrastructure.Entites.BatchFiles
{
    public class BatchPanelsCollection : List<IBatchCommandPanelData>, IBatchPanelsCollection
    {
    }
}
