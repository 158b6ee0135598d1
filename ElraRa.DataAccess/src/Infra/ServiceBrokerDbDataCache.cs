/*
 * In-memory cache of connection and publisher configuration keyed by
 * QueueConnectionConfigurationLoaderParameters, held in two separate concurrent dictionaries. The
 * AddOrUpdate methods overwrite any entry already stored under an equal key, and the TryGet
 * methods return null on a miss instead of throwing.
 */
using System.Collections.Concurrent;
using ElraRa.Infrastructure.Interfaces.ServiceBroker;
using ElraRa.Infrastructure.ServiceBroker.Dto;

namespace ElraRa.DataAccess.Infra;

internal class ServiceBrokerDbDataCache
{
    private readonly ServiceBrokerDbDataCacheCollection<IConnectionFactoryConfiguration> _connectionCache = new();
    
    /// <summary>
    /// Each publisher entry is a whole list per key, replaced as a unit on update rather than
    /// merged.
    /// </summary>
    private readonly ServiceBrokerDbDataCacheCollection<List<IExchangePubConfiguration>> _publisherCache = new();
    
    public void AddOrUpdateConnection(QueueConnectionConfigurationLoaderParameters key,
        IConnectionFactoryConfiguration value)
    {
        _connectionCache[key] = value;
    }
    
    public IConnectionFactoryConfiguration? TryGetConnection(QueueConnectionConfigurationLoaderParameters key)
    {
        if (_connectionCache.ContainsKey(key))
        {
            return _connectionCache[key];
        }

        return null;
    }

    public void AddOrUpdatePublisher(QueueConnectionConfigurationLoaderParameters key,
        List<IExchangePubConfiguration> value)
    {
        _publisherCache[key] = value;
    }
    
    public List<IExchangePubConfiguration>? TryGetPublisher(QueueConnectionConfigurationLoaderParameters key)
    {
        if (_publisherCache.ContainsKey(key))
        {
            return _publisherCache[key];
        }

        return null;
    }
}
