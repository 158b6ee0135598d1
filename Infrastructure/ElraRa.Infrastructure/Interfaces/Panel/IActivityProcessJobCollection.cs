/*
 * A collection of activity process jobs with a DbServerUtc time; it can pick out jobs running
 * longer than a number of minutes and describe itself as text.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IActivityProcessJobCollection : ICollection<IActivityProcessJobItem>
    {
        DateTime DbServerUtc { get; set; }

        IActivityProcessJobCollection GetTasksRunningLongerThan(int minutesInterval);

        string ToDetailedString();
    }
}
