/*
 * One queue's snapshot: its name, the messages it holds, its consumer count, and the time it was
 * taken.
 */
namespace ElraRa.Infrastructure.Interfaces.QueueMonitoring
{
    public class QueueMonitoringQueueDataDto
    {
        public string Name { get; set; }

        public long MessageCount { get; set; }

        public int Consumers { get; set; }

        public DateTime TimeStamp { get; set; }
    }
}
