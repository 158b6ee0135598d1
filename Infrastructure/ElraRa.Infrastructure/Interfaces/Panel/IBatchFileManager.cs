/*
 * Stores panel batch files and the command manager jobs that run them. FTP manager jobs get batch
 * ids by job type through GetBatchFilesIdsByStatus. The command manager loads its job batches,
 * marks their messages started, records results and finished messages, and deletes messages.
 * Batches are created by SetBatchCommand, found by GUID or database id, updated in status or file
 * path, searched with a filter, and cancelled for a user, which returns a string.
 */
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.ConfigurationFileCreation;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IBatchFileManager
    {
        /// <summary>
        /// Returns the batch GUIDs for one FTP job type; FileUpdaterJob and FileUpdater pass the
        /// same enum value, so they select the same batches.
        /// </summary>
        List<Guid> GetBatchFilesIdsByStatus(FtpManagerJobTypesEnum jobType);

        IPanelBatchCommandJobBatchesCollection GetCommandManagerJobBatches();

        void SetCommandManagerJobsStarted(IPanelBatchCommandJobBatchItemForMessageCollection batchCommandJobBatchItemForMessages);

        void DeleteCommandManagerJobMessages(IPanelBatchCommandJobBatchItemForMessageCollection batchCommandJobBatchItemForMessages);
        void UpdateBatchIdStatus(Guid messageBatchId, BatchCommandReferencesStatus newStatus, BatchFileContentStatus? batchFileContentStatus = null, int userExecutingId = 0, BatchPanelStatus? panelBatchStatus = null);
        string CancelBatches(List<Guid> requestBatchIds, IBaseAdlUser userExecuting);
        IBasePanelBatchFileData GetBatchFileDataByBatchId(Guid messageBatchId);
        IBasePanelBatchFileData GetBatchFileDataByBatchDbIdentifier(int batchIdentifier);
        void UpdateFilePathForBatchId(Guid messageBatchId, string filePath);
        Guid SetBatchCommand(IBasePanelBatchFileData batchFileData, IBaseAdlUser userExecuting);
        IBasePanelBatchSearchResult GetBatches(IBatchesFilter batchesFilter);
        void SetCommandManagerJobResults(IBasePanelBatchFileData batchFileData, IPanelCommandManagerStateHandleResult result);
        void CommandManagerJobMessageFinished(IPanelBatchCommandJobBatchItemForMessage batchCommandJobBatchItem);
        PanelConfigurationAttributes GetPanelConfigurationAttributesForPanel(int panelId);
        Guid GetBatchIdByDbIdentifier(int batchIdentifier);
    }
}
