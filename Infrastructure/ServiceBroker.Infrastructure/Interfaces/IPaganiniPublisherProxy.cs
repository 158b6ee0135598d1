/*
 * Publishes a message and completes with a list of consumer responses; the second overload also
 * takes binding keys.
 */
using ServiceBroker.Infrastructure.Dto;

namespace ServiceBroker.Infrastructure.Interfaces
{
    public interface IPaganiniPublisherProxy : IDisposable
    {
        Task<List<MessageConsumerResponse>> Publish(IServerMessage message);

        Task<List<MessageConsumerResponse>> Publish(IServerMessage message, List<string> bindingKeys);
    }
}
