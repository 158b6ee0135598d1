/*
 * Record of a discarded alert, keeping its text, the raw message and four timestamps.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class AlertHandlerDiscardedAlerts
    {
        public int Id { get; set; }
        public int CpId { get; set; }
        /// <summary>
        /// Server and panel times are each stored in local and UTC form; nothing here converts
        /// between them, so whoever sets them must fill all four.
        /// </summary>
        public DateTime ServerTime { get; set; }
        public DateTime ServerUtcTime { get; set; }
        public DateTime PanelTime { get; set; }
        public DateTime PanelUtcTime { get; set; }
        public string AlertText { get; set; } = null!;
        public string RawMessage { get; set; } = null!;
    }
}
