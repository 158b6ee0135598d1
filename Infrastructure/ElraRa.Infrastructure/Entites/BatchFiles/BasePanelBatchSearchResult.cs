/*
 * Batch search result: a total count set on its own, and a get-only list that starts empty.
 */
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.Infrastructure.Entites.BatchFiles
{
    public class BasePanelBatchSearchResult : IBasePanelBatchSearchResult
    {
        public int ResultCount { get; set; }

        public List<IBasePanelBatchFileData> Batches { get; } = new List<IBasePanelBatchFileData>();
    }
}
