using ServiceBroker.Infrastructure.Dto;

namespace ServiceBroker.Infrastructure.Interfaces.Consumer
{
    /// <summary>
    /// A consumer that also takes its payload already typed.
    /// </summary>
    public interface IServiceBrokerMessageConsumerBlMessageHandler<TPayload> : IServiceBrokerMessageConsumer
    {
        MessageConsumerResponse HandleMessage(TPayload message);
    }
}
