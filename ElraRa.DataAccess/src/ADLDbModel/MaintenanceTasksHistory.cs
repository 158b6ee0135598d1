/*
 * Entity row recording a maintenance task execution, repeating its GuidId, type, name and
 * parameters alongside optional start and end times and Output text.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class MaintenanceTasksHistory
    {
        public int Id { get; set; }
        public Guid GuidId { get; set; }
        public string TaskType { get; set; }
        public string TaskName { get; set; }
        public string TaskParameters { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string Output { get; set; }
    }
}
