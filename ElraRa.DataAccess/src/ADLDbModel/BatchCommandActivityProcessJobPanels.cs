/*
 * One panel entry in a process job; ProcessJobId holds the parent job's id, and the parent is also
 * reachable through the navigation property.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class BatchCommandActivityProcessJobPanels
    {
        public Guid Id { get; set; }
        public Guid ProcessJobId { get; set; }
        public int PanelId { get; set; }
        public DateTime CreatedUtc { get; set; }

        public virtual BatchCommandActivityProcessJob BatchCommandActivityProcessJob { get; set; } = null!;
    }
}
