/*
 * One maintenance task: its GUID, name, type, parameter text, optional start and end times, and
 * the output text of its run.
 */
namespace ElraRa.Infrastructure.Interfaces.Maintenance
{
    public interface IMaintenanceTasksData
    {
        Guid Id { get; set; }

        string TaskName { get; set; }

        TaskTypes TaskType { get; set; }

        string TaskParameters { get; set; }

        DateTime? StartTime { get; set; }

        DateTime? EndTime { get; set; }

        string RunningOutput { get; set; }
    }
}
