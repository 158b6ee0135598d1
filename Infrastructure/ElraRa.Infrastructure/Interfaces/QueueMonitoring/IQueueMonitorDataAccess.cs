/*
 * Saves queue snapshots asynchronously and reads them back for a given list of queue names.
 */
namespace ElraRa.Infrastructure.Interfaces.QueueMonitoring
{
    public interface IQueueMonitorDataAccess
    {
        Task SaveQueuesData(List<QueueMonitoringQueueDataDto> queuesData);
        Task<List<QueueMonitoringQueueDataDto>> GetQueuesData(List<string> queueNames);
    }
}
