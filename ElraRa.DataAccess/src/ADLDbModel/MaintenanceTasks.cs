/*
 * Entity row describing a repeating maintenance task: type, name, parameter text, description, an
 * enabled flag, an interval in minutes, an optional start time and an IsRunning flag.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class MaintenanceTasks
    {
        public int Id { get; set; }
        public Guid GuidId { get; set; }
        public string TaskType { get; set; }
        public string TaskName { get; set; }
        public string TaskParameters { get; set; }
        public string Description { get; set; }
        public bool IsEnabled { get; set; }
        public int HowOftenInMinutes { get; set; }
        public DateTime? StartTime { get; set; }
        public bool IsRunning { get; set; }
    }
}
