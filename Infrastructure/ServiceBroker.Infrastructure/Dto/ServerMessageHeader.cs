/*
 * A payload's message type and id, both settable after creation.
 */
using ServiceBroker.Infrastructure.Enums;

namespace ServiceBroker.Infrastructure.Dto
{
    public class ServerMessageHeader
    {
        public ServerMessageTypes MessageType { get; set; }

        public Guid MessageId { get; set; }
    }
}
