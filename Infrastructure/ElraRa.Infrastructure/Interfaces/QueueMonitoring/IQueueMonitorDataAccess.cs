namespace ElraRa.Infrastructure.Interfaces.QueueMonitoring
{
    public interface IQueueMonitorDataAccess
    {
    }
}
