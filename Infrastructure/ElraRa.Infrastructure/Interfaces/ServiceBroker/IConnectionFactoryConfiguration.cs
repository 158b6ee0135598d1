/*
 * Broker connection settings: host, port, user name, password and virtual host, plus a getter-only
 * ConnectionConfiguration.
 */
using ElraRa.Infrastructure.ServiceBroker.Dto;

namespace ElraRa.Infrastructure.Interfaces.ServiceBroker
{
    public interface IConnectionFactoryConfiguration
    {
        string Host { get; set; }

        int Port { get; set; }

        string UserName { get; set; }

        string Password { get; set; }

        string VirtualHost { get; set; }

        ConnectionConfiguration ConnectionConfiguration { get; }
    }
}
