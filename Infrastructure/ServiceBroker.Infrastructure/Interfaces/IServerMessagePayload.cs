/*
 * Base of every payload: each one exposes a header with its type and id.
 */
using ServiceBroker.Infrastructure.Dto;

namespace ServiceBroker.Infrastructure.Interfaces
{
    public interface IServerMessagePayload
    {
        ServerMessageHeader Header { get; }
    }
}
