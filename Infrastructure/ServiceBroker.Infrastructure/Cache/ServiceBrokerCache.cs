using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;

namespace ServiceBroker.Infrastructure.Cache
{
    /// <summary>
    /// The in-process broker: a publisher proxy named N hands each message's payload to the consumers
    /// registered in IocManager under N and answers with their responses.
    /// </summary>
    public class ServiceBrokerCache : IServiceBrokerCache
    {
        public static ServiceBrokerCache Instance { get; } = new ServiceBrokerCache();

        public IPaganiniPublisherProxy GetPublisherProxy(string name)
        {
            return new PublisherProxy(name);
        }

        private class PublisherProxy : IPaganiniPublisherProxy
        {
            private readonly Logger _logger = new Logger(typeof(ServiceBrokerCache), ElraRaLogicalUnit.ServiceBroker);
            private readonly string _name;

            public PublisherProxy(string name)
            {
                _name = name;
            }

            public Task<List<MessageConsumerResponse>> Publish(IServerMessage message)
            {
                var consumers = IocManager.Instance.Container.Kernel.GetHandlers(typeof(IServiceBrokerMessageConsumer))
                    .Where(o => o.ComponentModel.Name == _name || o.ComponentModel.Name == $"{typeof(IServiceBrokerMessageConsumer).FullName}/{_name}")
                    .Select(o => IocManager.Instance.Resolve<IServiceBrokerMessageConsumer>(_name))
                    .ToList();
                _logger.Info(nameof(Publish), _name, message.Payload.Header.MessageType, consumers.Count);
                return Task.Run(() => consumers.Select(o => o.HandleMessage(message.Payload)).ToList());
            }

            /// <summary>
            /// In process the binding keys select nothing more: the consumers registered under the proxy's name get it.
            /// </summary>
            public Task<List<MessageConsumerResponse>> Publish(IServerMessage message, List<string> bindingKeys)
            {
                return Publish(message);
            }

            public void Dispose()
            {
                _logger.Info(nameof(Dispose), _name);
            }
        }
    }
}
