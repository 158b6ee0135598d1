/*
 * Timestamped sample of one broker queue, giving its name, message count and consumer count, keyed
 * by a Guid RowId.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class BrokerQueueValues
    {
        public Guid RowId { get; set; }
        public string QueueName { get; set; } = null!;
        public long MessageCount { get; set; }
        public int Consumers { get; set; }
        public DateTime TimeStamp { get; set; }
    }
}
