/*
 * Carries one maintenance task's fields as settable properties; StartTime and EndTime stay null
 * until set, and RegisterDataAccess gives a new instance on each resolve of IMaintenanceTasksData.
 */
using ElraRa.Infrastructure.Interfaces.Maintenance;

namespace ElraRa.DataAccess.Maintenance
{
    public class MaintenanceTasksData : IMaintenanceTasksData
    {
        public Guid Id { get; set; }

        public string TaskName { get; set; }

        public TaskTypes TaskType { get; set; }

        public string TaskParameters { get; set; }

        public DateTime? StartTime { get; set; }

        public DateTime? EndTime { get; set; }

        public string RunningOutput { get; set; }
    }
}
