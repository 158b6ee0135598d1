/*
 * History copy of a BatchCommandPanels row, linked back by BatchCommandPanelsId; it keeps status,
 * counters and description with one CreatedDate, and has no UpdatedDate or navigation properties.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class BatchCommandPanelsHistory
    {
        public int Id { get; set; }
        public int BatchCommandPanelsId { get; set; }
        public int PanelId { get; set; }
        public string Status { get; set; } = null!;
        public int PanelSessionTransmissionRetriesCounter { get; set; }
        public int CommandPanelSessionRetriesCounter { get; set; }
        public string Description { get; set; } = null!;
        public DateTime CreatedDate { get; set; }
    }
}
