/*
 * Holds one payload, set once by the constructor and never replaced; ServerMessageBuilder creates
 * these.
 */
using ServiceBroker.Infrastructure.Interfaces;

namespace ServiceBroker.Infrastructure.Dto
{
    public class ServerMessage : IServerMessage
    {
        public ServerMessage(IServerMessagePayload payload)
        {
            Payload = payload;
        }

        public IServerMessagePayload Payload { get; }
    }
}
