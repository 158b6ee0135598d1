/*
 * Looks up a publisher proxy by its name.
 */
using ServiceBroker.Infrastructure.Interfaces;

namespace ServiceBroker.Infrastructure.Cache
{
    public interface IServiceBrokerCache
    {
        IPaganiniPublisherProxy GetPublisherProxy(string name);
    }
}
