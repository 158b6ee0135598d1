/*
 * Service broker connection settings: host, port, credentials and virtual host, plus a
 * ConnectionConfiguration created with the object. That property has no setter, so callers change
 * its fields instead of replacing it.
 */
using ElraRa.Infrastructure.Interfaces.ServiceBroker;

namespace ElraRa.Infrastructure.ServiceBroker.Dto
{
    public class ConnectionFactoryConfiguration : IConnectionFactoryConfiguration
    {
        public string Host { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string VirtualHost { get; set; }

        public ConnectionConfiguration ConnectionConfiguration { get; } = new ConnectionConfiguration();
    }
}
