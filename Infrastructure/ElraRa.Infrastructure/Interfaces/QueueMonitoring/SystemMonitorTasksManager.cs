/*
 * Keeps the latest task for each name in a thread-safe dictionary. Adding under a name already
 * present replaces the earlier task without error. The public Tasks dictionary lets callers read
 * every task stored.
 */
using System.Collections.Concurrent;

namespace ElraRa.Infrastructure.Interfaces.QueueMonitoring
{
    public class SystemMonitorTasksManager : ISystemMonitorTasksManager
    {
        public ConcurrentDictionary<string, Task> Tasks { get; } = new ConcurrentDictionary<string, Task>();

        public void AddTask(string name, Task task)
        {
            Tasks[name] = task;
        }
    }
}
