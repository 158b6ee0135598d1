/*
 * One stored batch job item: its command type, timestamps and target panels, with a way to split
 * those panels into bulks.
 */
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.Infrastructure.Entites.BatchFiles
{
    public class PanelBatchCommandJobBatchItem : IPanelBatchCommandJobBatchItem
    {
        public int Id { get; set; }

        public Guid BatchId { get; set; }

        public PanelBatchFileCommandTypeEnum PanelBatchFileCommandType { get; set; }

        public DateTime CreateUtc { get; set; }

        public DateTime UpdatedUtc { get; set; }

        public IBatchPanelsCollection BatchPanelsCollection { get; set; }

        public IEnumerable<IBatchPanelsCollection> GetFilteredPanelsAsBulk(HashSet<int> processedPanels, int bulkSize)
        {
            // Skips processed panels and cuts the rest into lists of bulkSize in their original
            // order; e.g. panels 1–5 with processed {2} and size 2 give [1,3] and [4,5]. ToList
            // fixes the result at call time.
            return BatchPanelsCollection.Where(o => !processedPanels.Contains(o.PanelId))
                .Chunk(bulkSize)
                .Select(chunk =>
                {
                    var bulk = new BatchPanelsCollection();
                    bulk.AddRange(chunk);
                    return (IBatchPanelsCollection)bulk;
                })
                .ToList();
        }
    }
}
