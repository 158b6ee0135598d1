/*
 * One activity process job: a string id, a process id, a creation time and an optional finish
 * time.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IActivityProcessJobItem
    {
        string Id { get; set; }
        int ActivityProcessId { get; set; }
        DateTime CreatedTime { get; set; }
        DateTime? FinishedTime { get; set; }
    }
}
