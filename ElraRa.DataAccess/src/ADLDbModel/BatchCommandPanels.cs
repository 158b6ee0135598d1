/*
 * Per-panel state of one batch command: it links a BatchCommandReferences row to a PanelId and
 * tracks a text status, two retry counters, a description and created and updated times.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class BatchCommandPanels
    {
        public int Id { get; set; }
        public int BatchCommandReferenceId { get; set; }
        public int PanelId { get; set; }
        public string Status { get; set; } = null!;
        /// <summary>
        /// Both retry counters are plain ints starting at 0; nothing in this class caps or
        /// increments them.
        /// </summary>
        public int PanelSessionTransmissionRetriesCounter { get; set; }
        public int CommandPanelSessionRetriesCounter { get; set; }
        public string Description { get; set; } = null!;
        public DateTime CreatedDate { get; set; }
        public DateTime UpdatedDate { get; set; }

        public virtual BatchCommandReferences BatchCommandReference { get; set; } = null!;
        public virtual CpTbl CpTbl { get; set; } = null!;
    }
}
