using ServiceBroker.Infrastructure.Dto;

namespace ServiceBroker.Infrastructure.Interfaces
{
    /// <summary>
    /// Wraps a payload into the message a publisher proxy publishes.
    /// </summary>
    public interface IServerMessageBuilder
    {
        ServerMessage Build(IServerMessagePayload payload);
    }
}
