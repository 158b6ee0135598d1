/*
 * Pairs a process job id and a batch id with a list of panel ids.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelBatchCommandJobBatchItemForMessage
    {
        Guid ProcessJobId { get; set; }

        Guid BatchId { get; set; }

        List<int> PanelIds { get; set; }
    }
}
