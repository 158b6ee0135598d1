/*
 * Reads broker settings: one configuration string by key, the connection settings for given loader
 * parameters, and an async first connection setting. It also reads the publish and subscribe
 * exchange configurations for given loader parameters.
 */
using ElraRa.Infrastructure.ServiceBroker.Dto;

namespace ElraRa.Infrastructure.Interfaces.ServiceBroker
{
    public interface IServiceBrokerDataAccess
    {
        string GetServiceBrokerConfigurationForServiceByKey(string configKey);
        IConnectionFactoryConfiguration GetConnectionConfiguration(QueueConnectionConfigurationLoaderParameters parameters);
        Task<IConnectionFactoryConfiguration> GetConnectionConfigurationFirst();
        IEnumerable<IExchangePubConfiguration> GetPubConfiguration(QueueConnectionConfigurationLoaderParameters parameters);
        IEnumerable<IExchangeSubConfiguration> GetSubConfiguration(QueueConnectionConfigurationLoaderParameters parameters);
    }
}
