/*
 * Entity row for a command addressed to a panel. It holds the command text and CRC, optional batch
 * ids, a priority and handle type. Nullable times mark when it was sent, suspended, cancelled,
 * received as UsmArrived, or changed status.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class NonImmediateCommand
    {
        public int Id { get; set; }
        public int? BatchId { get; set; }
        public int? BatchPanelId { get; set; }
        public int PanelId { get; set; }
        public string Account { get; set; }
        public string CommandText { get; set; }
        public string CommandCRC { get; set; }
        public DateTime Created { get; set; }
        public DateTime? SentAt { get; set; }
        public DateTime? SuspendedAt { get; set; }
        public DateTime? CanceledAt { get; set; }
        public int? WaitTimeForNextPeriodicEvent { get; set; }
        public DateTime? UsmArrived { get; set; }
        public int? CommandMessageId { get; set; }
        public DateTime? StatusChanged { get; set; }
        public string HandleType { get; set; }
        public int Priority { get; set; }
    }
}
