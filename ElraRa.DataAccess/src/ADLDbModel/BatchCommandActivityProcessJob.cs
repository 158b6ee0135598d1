/*
 * Job record tied to a batch through BatchId; it owns the panels it covers through the
 * BatchCommandActivityProcessJobPanels collection.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class BatchCommandActivityProcessJob
    {
        /// <summary>
        /// The panel collection starts empty rather than null, so panels can be added straight
        /// after construction.
        /// </summary>
        public BatchCommandActivityProcessJob()
        {
            BatchCommandActivityProcessJobPanels = new HashSet<BatchCommandActivityProcessJobPanels>();
        }

        public Guid Id { get; set; }
        public Guid BatchId { get; set; }
        public DateTime CreatedUtc { get; set; }

        public virtual ICollection<BatchCommandActivityProcessJobPanels> BatchCommandActivityProcessJobPanels { get; set; }
    }
}
