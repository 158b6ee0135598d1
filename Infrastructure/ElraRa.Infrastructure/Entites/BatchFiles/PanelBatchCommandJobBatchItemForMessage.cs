/*
 * Message payload for one batch of a job: the job id, the batch id and the panel ids.
 */
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.Infrastructure.Entites.BatchFiles
{
    public class PanelBatchCommandJobBatchItemForMessage : IPanelBatchCommandJobBatchItemForMessage
    {
        public Guid ProcessJobId { get; set; }

        public Guid BatchId { get; set; }

        public List<int> PanelIds { get; set; }
    }
}
