using ElraRa.Infrastructure.Entites.BatchFiles;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.Infrastructure.Enums
{
    /// <summary>
    /// Which batch, file and panel statuses are final; what is not final still runs.
    /// </summary>
    public static class BatchFileEnumsExtensions
    {
        public static bool IsFinished(this BatchCommandReferencesStatus status)
        {
            return status == BatchCommandReferencesStatus.Done || status == BatchCommandReferencesStatus.Canceled;
        }

        public static bool IsFinished(this BatchFileContentStatus status)
        {
            return status == BatchFileContentStatus.Done || status == BatchFileContentStatus.Canceled;
        }

        public static bool IsFinished(this BatchPanelStatus status)
        {
            return status == BatchPanelStatus.FailedNoConnection || status == BatchPanelStatus.Canceled;
        }

        /// <summary>
        /// The command manager job takes every batch whose status is not final.
        /// </summary>
        public static List<BatchCommandReferencesStatus> GetBatchCommandReferencesStatusValuesForCommandManagerJob()
        {
            return Enum.GetValues<BatchCommandReferencesStatus>().Where(o => !o.IsFinished()).ToList();
        }

        /// <summary>
        /// The panels whose status is not final.
        /// </summary>
        public static IBatchPanelsCollection FilterByCanRunStatus(this IBatchPanelsCollection panels)
        {
            var result = new BatchPanelsCollection();
            result.AddRange(panels.Where(o => !o.BatchPanelStatus.IsFinished()));
            return result;
        }
    }
}
