namespace ElraRa.Infrastructure.Interfaces.QueueMonitoring
{
    /// <summary>
    /// Keeps the long-running tasks of the services so they can be watched.
    /// </summary>
    public interface ISystemMonitorTasksManager
    {
        void AddTask(string name, Task task);
    }
}
