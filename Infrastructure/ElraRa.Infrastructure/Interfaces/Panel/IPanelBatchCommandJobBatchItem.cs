using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelBatchCommandJobBatchItem
    {
        int Id { get; set; }

        Guid BatchId { get; set; }

        PanelBatchFileCommandTypeEnum PanelBatchFileCommandType { get; set; }

        DateTime CreateUtc { get; set; }

        DateTime UpdatedUtc { get; set; }

        IBatchPanelsCollection BatchPanelsCollection { get; set; }

        /// <summary>
        /// The batch's panels not yet in processedPanels, in groups of at most bulkSize.
        /// </summary>
        IEnumerable<IBatchPanelsCollection> GetFilteredPanelsAsBulk(HashSet<int> processedPanels, int bulkSize);
    }
}
