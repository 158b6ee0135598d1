/*
 * Reads message-broker settings from a database configuration tree and builds connection,
 * publisher and subscriber configuration objects, each resolved from the IoC container and filled
 * from the parameter group of a tree row. Connection and publisher lookups share one static cache:
 * they check it first, and after a database read they store the result under the same loader
 * parameters. Subscriber lookups always go to the database. Publisher and subscriber trees have
 * the same shape: Exchange rows with no parent are the roots, Exchange rows under a root become
 * dead-letter exchanges, and Queue rows hang under either kind of exchange. Every field is found
 * by matching a ParameterId in the row's parameter group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ServiceBrokerConfiguration;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.ServiceBroker;
using ElraRa.Infrastructure.ServiceBroker.Dto;
using ConfigurationGroupParameters = ElraRa.DataAccess.ADLDbModel.ConfigurationGroupParameters;

namespace ElraRa.DataAccess.Infra
{
    /// <summary>
    /// Implements the broker data-access contract. The only state it holds is the static cache
    /// below, so any instance gives the same cached results as any other.
    /// </summary>
    public class ServiceBrokerDataAccess : IServiceBrokerDataAccess
    {
        /// <summary>
        /// Looks up one key in the ServiceBrokerConfiguration table of HC_DBEntities, a different
        /// context from the one the other methods use. It returns ConfigValue from the first
        /// matching row, or an empty string when no row matches. The result is not cached.
        /// </summary>
        public string GetServiceBrokerConfigurationForServiceByKey(string configKey)
        {
            // The context is disposed when the using block ends, after the value has been read.
            using (var cxt = new HC_DBEntities())
            {
                var configValue = cxt.ServiceBrokerConfiguration.FirstOrDefault(o => o.ConfigKey == configKey);

                return configValue != null ? configValue.ConfigValue : string.Empty;
            }
        }

        /// <summary>
        /// Being static, this single cache is shared by every instance for the life of the process.
        /// This class only reads from it and adds or updates entries; nothing here removes an
        /// entry.
        /// </summary>
        private static readonly ServiceBrokerDbDataCache BrokerDbDataCache = new ();
        

        /// <summary>
        /// Returns the cached connection for these parameters when present; otherwise reads the
        /// Connection row for the service and module and caches the result. First throws
        /// InvalidOperationException when no such row exists, and nothing is cached in that case.
        /// </summary>
        public IConnectionFactoryConfiguration GetConnectionConfiguration(QueueConnectionConfigurationLoaderParameters parameters)
        {
            // A null result is treated as a cache miss and falls through to the database read.
            var connection = BrokerDbDataCache.TryGetConnection(parameters);

            if (connection != null)
            {
                return connection;
            }
            
            IConnectionFactoryConfiguration connectionFactoryConfiguration = null;
            using (var cxt = new ServiceBrokerConfigurationEntities())
            {
                // The four conditions pick the Connection row for this exact service name, service
                // id and module.
                var dbTreeRow = cxt.ConfigurationEntityTree.Where(x =>
                    x.EntityTypeId == (int)BrokerConfigurationEntityTypes.Connection &&
                    x.ServiceName == parameters.ServiceName &&
                    x.ServiceId == parameters.ServiceIdentifier &&
                    x.ModuleIdentifier == parameters.ModuleIdentifier).First();

                connectionFactoryConfiguration = FillConnectionFactoryConfigurationFromDb(dbTreeRow);
                // The entry is stored before returning. A second call with the same parameters
                // gets this object from the cache, and the database is not read again.
                BrokerDbDataCache.AddOrUpdateConnection(parameters, connectionFactoryConfiguration);

                return connectionFactoryConfiguration;
            }
        }

        /// <summary>
        /// this is only a temporary method, to avoid having to pass a parameter to the QueueWrapper
        /// </summary>
        public async Task<IConnectionFactoryConfiguration> GetConnectionConfigurationFirst()
        {
            // The context is declared outside the try so the finally block can dispose it even
            // when the query throws.
            ServiceBrokerConfigurationEntities cxt = null;
            try
            {
                cxt = new ServiceBrokerConfigurationEntities();
                // Takes the first Connection row of any service or module, with no ordering, so
                // which row wins depends on the database. Unlike GetConnectionConfiguration, the
                // result is not cached.
                var dbTreeRow = cxt.ConfigurationEntityTree.Where(x =>
                    x.EntityTypeId == (int)BrokerConfigurationEntityTypes.Connection)
                    .First();

                // Building the object reads the parameter group through the row's navigation
                // properties, so it runs while the context is still open. Disposal waits until the
                // finally block.
                return FillConnectionFactoryConfigurationFromDb(dbTreeRow);
            }
            finally 
            {
                // cxt is still null only when the constructor threw, and then there is nothing to
                // dispose.
                if (cxt != null)
                    await cxt.DisposeAsync();
            }
        }

        /// <summary>
        /// Copies five parameters from the row's group into a container-resolved object. Each
        /// lookup uses FirstOrDefault and then reads .Value directly, so a missing Host, Password,
        /// Port, UserName or VirtualHost parameter fails with a NullReferenceException rather than
        /// leaving the field empty.
        /// </summary>
        private IConnectionFactoryConfiguration FillConnectionFactoryConfigurationFromDb(ConfigurationEntityTree treeRow)
        {
         
            // The object comes from the container, so its concrete type and any defaults it
            // carries are set by the container registration.
            var connectionFactoryConfiguration = IocManager.Instance.Resolve<IConnectionFactoryConfiguration>();

            connectionFactoryConfiguration.Host = treeRow.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.Host).Value;
            connectionFactoryConfiguration.Password = treeRow.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.Password).Value;
            // int.Parse needs the stored text to be a whole number. For example "1234" gives 1234,
            // while an empty string or "12a" throws FormatException.
            connectionFactoryConfiguration.Port = int.Parse(treeRow.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.Port).Value);
            connectionFactoryConfiguration.UserName = treeRow.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.UserName).Value;
            connectionFactoryConfiguration.VirtualHost = treeRow.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.VirtualHost).Value;
            // The heartbeat is always set to 20 seconds, whatever the database holds. The resolved
            // object's ConnectionConfiguration must already be non-null for this line to succeed.
            connectionFactoryConfiguration.ConnectionConfiguration.HeartBeatSeconds = 20;

            return connectionFactoryConfiguration;
        }

        /// <summary>
        /// Builds the publisher tree for a service and module: each root exchange, its dead-letter
        /// exchanges with their queues, and its own queues. The first successful result for given
        /// parameters is cached, and later calls return the cached list.
        /// </summary>
        public IEnumerable<IExchangePubConfiguration> GetPubConfiguration(
            QueueConnectionConfigurationLoaderParameters parameters)
        {
            var publishers = BrokerDbDataCache.TryGetPublisher(parameters);
            if (publishers != null)
            {
                return publishers;
            }

            List<IExchangePubConfiguration> configurationList = new List<IExchangePubConfiguration>();
            using (var cxt = new ServiceBrokerConfigurationEntities())
            {
                // All rows for the service and module are loaded once. Every later parent and
                // child match is done in memory over this list, so the database is not queried per
                // exchange.
                var dbTreeRow = cxt.ConfigurationEntityTree.Where(x =>
                    x.ServiceName == parameters.ServiceName &&
                    x.ServiceId == parameters.ServiceIdentifier &&
                    x.ModuleIdentifier == parameters.ModuleIdentifier).ToList();

                // Only parentless Exchange rows become top-level exchanges. An Exchange row with a
                // parent is read only as a dead-letter exchange under that parent. Exchanges
                // nested deeper than one level are never reached, because the dead-letter loop
                // looks only for Queue children.
                foreach (var exchangeTree in dbTreeRow.Where(o => o.EntityTypeId == (int) BrokerConfigurationEntityTypes.Exchange && (o.ParentEntityId == null)))
                {

                    var exchange = IocManager.Instance.Resolve<IExchangePubConfiguration>();
                    // First throws InvalidOperationException when the Name parameter is missing,
                    // and that aborts the whole load. Nothing is added to the cache in that case.
                    exchange.ExchangeName = exchangeTree.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.Name).Value;
                    // Enum.Parse is case-sensitive here and throws ArgumentException for text that
                    // is neither a member name nor a number.
                    exchange.ExchangeType = (ExchangeTypeEnum)Enum.Parse(typeof(ExchangeTypeEnum), exchangeTree.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.Type).Value);  
                    var dlxTree = dbTreeRow.Where(o => o.ParentEntityId == exchangeTree.Id && o.EntityTypeId == (int) BrokerConfigurationEntityTypes.Exchange);
                    if (dlxTree.Any())
                    {
                        foreach (var dlx in dlxTree)
                        {
                            var deadLetterExchange = IocManager.Instance.Resolve<IExchangeDlxConfiguration>();

                            deadLetterExchange.ExchangeName = dlx.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.Name).Value;
                            deadLetterExchange.ExchangeType = 
                                (ExchangeTypeEnum)Enum.Parse(typeof(ExchangeTypeEnum),
                                    dlx.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.Type).Value);


                            // Queues under a dead-letter exchange read only name, the three flags
                            // and binding keys. They get no DlxExchange and no MaxPriority, unlike
                            // the exchange's direct queues below.
                            foreach (var queue in dbTreeRow.Where(o => o.ParentEntityId == dlx.Id && o.EntityTypeId == (int) BrokerConfigurationEntityTypes.Queue))
                            {
                                var queueConfig = IocManager.Instance.Resolve<IQueueConfiguration>();

                                queueConfig.QueueName = queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.Name).Value;
                                queueConfig.Durable = Boolean.Parse(queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.Durable).Value);
                                queueConfig.AutoDelete = Boolean.Parse(queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.AutoDelete).Value);
                                queueConfig.Exclusive = Boolean.Parse(queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.Exclusive).Value);
                                // The BindingKeys parameter must exist, but its value may be
                                // empty. A value of "a.b;c" adds the two keys "a.b" and "c", while
                                // "a;;b" also adds an empty key between them, because Split keeps
                                // empty entries.
                                var bindings = queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.BindingKeys).Value;
                                if (!string.IsNullOrEmpty(bindings))
                                {
                                    queueConfig.BindingKeys.AddRange(bindings.Split(';'));
                                }
                                deadLetterExchange.QueuesConfiguration.Add(queueConfig);
                            }

                            exchange.DlxConfiguration.Add(deadLetterExchange);
                        }
                    }

                    // These are the Queue rows directly under the root exchange, as opposed to
                    // those under its dead-letter exchanges.
                    foreach (var queue in dbTreeRow.Where(o => o.ParentEntityId == exchangeTree.Id && o.EntityTypeId == (int) BrokerConfigurationEntityTypes.Queue))
                    {

                        var queueConfig = IocManager.Instance.Resolve<IQueueConfiguration>();

                        queueConfig.QueueName = queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.Name).Value;
                        queueConfig.Durable = Boolean.Parse(queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.Durable).Value);
                        queueConfig.AutoDelete = Boolean.Parse(queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.AutoDelete).Value);
                        queueConfig.Exclusive = Boolean.Parse(queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.Exclusive).Value);
                        // For direct queues the DlxExchangeName parameter is required, and a
                        // missing one throws.
                        queueConfig.DlxExchange = queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.DlxExchangeName).Value;

                        // Max priority is optional. When it is absent, MaxPriority keeps whatever
                        // value the resolved object already had.
                        var maxPriorityParam = queue.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.QueueMaxPriority);
                        if (maxPriorityParam != null)
                        {
                            queueConfig.MaxPriority = int.Parse(maxPriorityParam.Value);
                        }

                        var bindings = queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.BindingKeys).Value;
                        if (!string.IsNullOrEmpty(bindings))
                        {
                            queueConfig.BindingKeys.AddRange(bindings.Split(';'));
                        }

                        exchange.QueuesConfiguration.Add(queueConfig);
                    }
                    configurationList.Add(exchange);
                }


                // The list is passed to the cache even when no root exchanges were found, so an
                // empty result is stored too.
                BrokerDbDataCache.AddOrUpdatePublisher(parameters, configurationList);

                return configurationList;
            }
        }

        /// <summary>
        /// Builds the subscriber tree with the same shape as the publisher tree. It also reads
        /// NoAck on root exchanges, an optional instance number per queue, and a business-logic
        /// wrapper for each direct queue. Unlike the publisher lookup, the result is never cached,
        /// so every call reads the database.
        /// </summary>
        public IEnumerable<IExchangeSubConfiguration> GetSubConfiguration(QueueConnectionConfigurationLoaderParameters parameters)
        {
            List<IExchangeSubConfiguration> configurationList = new List<IExchangeSubConfiguration>();
            using (var cxt = new ServiceBrokerConfigurationEntities())
            {
                // All rows for the service and module are materialized here, and the rest of the
                // matching runs in memory.
                var dbTreeRow = cxt.ConfigurationEntityTree.Where(x =>
                    x.ServiceName == parameters.ServiceName &&
                    x.ServiceId == parameters.ServiceIdentifier &&
                    x.ModuleIdentifier == parameters.ModuleIdentifier).ToArray();

                foreach (var exchangeTree in dbTreeRow.Where(o => o.EntityTypeId == (int) BrokerConfigurationEntityTypes.Exchange && (o.ParentEntityId == null)))
                {

                    var exchange = IocManager.Instance.Resolve<IExchangeSubConfiguration>();
                    exchange.ExchangeName = exchangeTree.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.Name).Value;
                    exchange.ExchangeType = (ExchangeTypeEnum) Enum.Parse(typeof(ExchangeTypeEnum), exchangeTree.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.Type).Value);
                    // NoAck is required on every root exchange. bool.Parse accepts "true" or
                    // "false" in any letter case, ignoring surrounding spaces, and throws
                    // FormatException for anything else, such as "1".
                    exchange.NoAck =
                        bool.Parse(exchangeTree.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.NoAck).Value);

                    // Child Exchange rows of the root are read as its dead-letter exchanges. Here
                    // too, only one level of nesting is followed.
                    var dlxTree = dbTreeRow.Where(o => o.ParentEntityId == exchangeTree.Id && o.EntityTypeId == (int) BrokerConfigurationEntityTypes.Exchange);
                    if (dlxTree.Any())
                    {
                        foreach (var dlx in dlxTree)
                        {
                            var deadLetterExchange = IocManager.Instance.Resolve<IExchangeDlxConfiguration>();

                            deadLetterExchange.ExchangeName = dlx.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.Name).Value;
                            deadLetterExchange.ExchangeType =
                                (ExchangeTypeEnum) Enum.Parse(typeof(ExchangeTypeEnum), dlx.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.Type).Value);

                            // Dead-letter queues in the subscriber tree carry no DlxExchange,
                            // instance number, priority or wrapper entry.
                            foreach (var queue in dbTreeRow.Where(o => o.ParentEntityId == dlx.Id && o.EntityTypeId == (int)BrokerConfigurationEntityTypes.Queue))
                            {
                                var queueConfig = IocManager.Instance.Resolve<IQueueConfiguration>();

                                queueConfig.QueueName = queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.Name).Value;
                                queueConfig.Durable = Boolean.Parse(queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.Durable).Value);
                                queueConfig.AutoDelete = Boolean.Parse(queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.AutoDelete).Value);
                                queueConfig.Exclusive = Boolean.Parse(queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.Exclusive).Value);

                                var bindings = queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.BindingKeys).Value;
                                if (!string.IsNullOrEmpty(bindings))
                                {
                                    // Splitting on ';' keeps empty entries here as well, so "x;"
                                    // yields the keys "x" and "".
                                    queueConfig.BindingKeys.AddRange(bindings.Split(';').ToArray());
                                }

                                deadLetterExchange.QueuesConfiguration.Add(queueConfig);
                            }

                            exchange.DlxConfiguration.Add(deadLetterExchange);
                        }
                    }

                    // Each direct queue of the root exchange gets a full configuration and one
                    // entry in the exchange's wrapper map.
                    foreach (var queue in dbTreeRow.Where(o => o.ParentEntityId == exchangeTree.Id && o.EntityTypeId == (int)BrokerConfigurationEntityTypes.Queue))
                    {
                        var queueConfig = IocManager.Instance.Resolve<IQueueConfiguration>();

                        queueConfig.QueueName = queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.Name).Value;
                        queueConfig.Durable = Boolean.Parse(queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.Durable).Value);
                        queueConfig.AutoDelete = Boolean.Parse(queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.AutoDelete).Value);
                        queueConfig.Exclusive = Boolean.Parse(queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.Exclusive).Value);
                        queueConfig.DlxExchange = queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.DlxExchangeName).Value;

                        // Instance number is optional. When present it must parse as an int, or a
                        // FormatException stops the whole load.
                        var instanceNumberParam = queue.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.InstanceNumber);
                        if (instanceNumberParam != null)
                        {
                            queueConfig.InstanceNumber = int.Parse(instanceNumberParam.Value);
                        }

                        // This follows the same optional-priority rule as the publisher queues.
                        var maxPriorityParam = queue.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.QueueMaxPriority);
                        if (maxPriorityParam != null)
                        {
                            queueConfig.MaxPriority = int.Parse(maxPriorityParam.Value);
                        }

                        var bindings = queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int) BrokerConfigurationParameterTypes.BindingKeys).Value;
                        if (!string.IsNullOrEmpty(bindings))
                        {
                            queueConfig.BindingKeys.AddRange(bindings.Split(';'));
                        }

                        // Both the BlWrapperManager and BlWrapper parameters are required through
                        // First, so a queue row without either one makes the whole call throw.
                        var blManagerParam = new QueueBlManagerIdentifier
                        {
                            ManagerName = queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.BlWrapperManager).Value,
                            QueueBlIdentifier = new QueueBlIdentifier
                            {
                                BlName = queue.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.BlWrapper).Value
                            }
                        };
                        // Entries are keyed by queue name in a list of tuples, so two queues with
                        // the same name under one exchange give two entries with no check for
                        // duplicates.
                        exchange.BlWrapperManagerToQueue.Add(new Tuple<string, QueueBlManagerIdentifier>(queueConfig.QueueName, blManagerParam));

                        exchange.QueuesConfiguration.Add(queueConfig);
                    }

                    configurationList.Add(exchange);
                }

                // The list goes straight back to the caller, and each call builds new objects from
                // the database.
                return configurationList;
            }
        }
    }
}
