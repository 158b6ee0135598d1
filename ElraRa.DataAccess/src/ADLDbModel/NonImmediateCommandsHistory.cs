/*
 * Entity row copying the fields of a NonImmediateCommand, with NonImmediateCommandId pointing back
 * to the source row. The source's creation time is kept separately as NonImmediateCommandCreated,
 * so Created here is a distinct value, not the command's own creation time.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class NonImmediateCommandsHistory
    {
        public int Id { get; set; }
        public int NonImmediateCommandId { get; set; }
        public int? BatchId { get; set; }
        public int? BatchPanelId { get; set; }
        public int PanelId { get; set; }
        public string Account { get; set; }
        public string CommandText { get; set; }
        public string CommandCRC { get; set; }
        public DateTime NonImmediateCommandCreated { get; set; }
        public DateTime? SentAt { get; set; }
        public DateTime? SuspendedAt { get; set; }
        public DateTime? CanceledAt { get; set; }
        public int? WaitTimeForNextPeriodicEvent { get; set; }
        public DateTime Created { get; set; }
        public DateTime? UsmArrived { get; set; }
        public int? CommandMessageId { get; set; }
        public DateTime? StatusChanged { get; set; }
        public string HandleType { get; set; }
        public int Priority { get; set; }
    }
}
