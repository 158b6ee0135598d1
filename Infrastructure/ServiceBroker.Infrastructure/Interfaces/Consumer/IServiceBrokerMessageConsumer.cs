using ServiceBroker.Infrastructure.Dto;

namespace ServiceBroker.Infrastructure.Interfaces.Consumer
{
    /// <summary>
    /// A consumer, registered in IocManager under its RegistrationName (the publisher proxy's name).
    /// </summary>
    public interface IServiceBrokerMessageConsumer
    {
        MessageConsumerResponse HandleMessage(IServerMessagePayload message);
    }
}
