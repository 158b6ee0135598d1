namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IBatchFileManager
    {
        List<Guid> GetBatchFilesIdsByStatus(FtpManagerJobTypesEnum jobType);

        IPanelBatchCommandJobBatchesCollection GetCommandManagerJobBatches();

        void SetCommandManagerJobsStarted(IPanelBatchCommandJobBatchItemForMessageCollection batchCommandJobBatchItemForMessages);

        void DeleteCommandManagerJobMessages(IPanelBatchCommandJobBatchItemForMessageCollection batchCommandJobBatchItemForMessages);
    }
}
