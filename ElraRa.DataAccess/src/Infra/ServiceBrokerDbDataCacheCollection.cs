/*
 * ConcurrentDictionary keyed by loader parameters, adding no members of its own.
 */
using System.Collections.Concurrent;
using ElraRa.Infrastructure.ServiceBroker.Dto;

namespace ElraRa.DataAccess.Infra;

internal class ServiceBrokerDbDataCacheCollection<TValueType> : ConcurrentDictionary<QueueConnectionConfigurationLoaderParameters, TValueType>
{
}
