/*
 * Batch search results: a count and a batches list whose property has no setter.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IBasePanelBatchSearchResult
    {
        int ResultCount { get; set; }

        List<IBasePanelBatchFileData> Batches { get; }
    }
}
