/*
 * Wraps the given payload in a new ServerMessage and adds nothing else; a null payload stays null.
 */
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces;

namespace ServiceBroker.Infrastructure.Services
{
    public class ServerMessageBuilder : IServerMessageBuilder
    {
        public ServerMessage Build(IServerMessagePayload payload)
        {
            return new ServerMessage(payload);
        }
    }
}
