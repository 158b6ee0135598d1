using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;

namespace ServiceBroker.Delivery.Common.Dto.Payloads
{
    /// <summary>
    /// A payload with its header: the message type its consumers route on (a queued message unless the payload has its
    /// own type) and a new message id.
    /// </summary>
    public abstract class ServerMessagePayload : IServerMessagePayload
    {
        protected ServerMessagePayload(ServerMessageTypes messageType = ServerMessageTypes.Queueable)
        {
            Header = new ServerMessageHeader { MessageType = messageType, MessageId = Guid.NewGuid() };
        }

        public ServerMessageHeader Header { get; }
    }
}
