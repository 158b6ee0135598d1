/*
 * Central record of one batch command: its type, source file name and path, status, description
 * and audit fields. It owns its attributes, per-panel rows and file contents, and the constructor
 * starts all three collections as empty sets so children can be attached before the record is
 * saved.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class BatchCommandReferences
    {
        public BatchCommandReferences()
        {
            BatchCommandAttributes = new HashSet<BatchCommandAttributes>();
            BatchCommandPanels = new HashSet<BatchCommandPanels>();
            BatchFileContents = new HashSet<BatchFileContents>();
        }

        public int Id { get; set; }
        public Guid BatchId { get; set; }
        public string CommandType { get; set; } = null!;
        public string FileName { get; set; } = null!;
        public string FilePath { get; set; } = null!;
        public string Status { get; set; } = null!;
        public string Description { get; set; } = null!;
        /// <summary>
        /// Two non-nullable user ids, each 0 when unset.
        /// </summary>
        public int CreatedBy { get; set; }
        public int ModifiedBy { get; set; }
        /// <summary>
        /// Non-nullable DateTime values, so an unset date is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime CreatedDate { get; set; }
        public DateTime UpdatedDate { get; set; }

        /// <summary>
        /// Two separate navigations to Users let two different user rows be loaded for one batch
        /// command.
        /// </summary>
        public virtual Users CreatedByNavigation { get; set; } = null!;
        public virtual Users User { get; set; } = null!;
        public virtual ICollection<BatchCommandAttributes> BatchCommandAttributes { get; set; }
        public virtual ICollection<BatchCommandPanels> BatchCommandPanels { get; set; }
        public virtual ICollection<BatchFileContents> BatchFileContents { get; set; }
    }
}
