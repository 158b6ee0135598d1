/*
 * Names the TCP listener kinds; each name's ToString() is the IoC key used to resolve its server.
 */
using ElraRa.Infrastructure.InfrastructureBootstrapper.Core;
using ElraRa.Infrastructure.Infrastructure.Ioc;

namespace TcpListenerService
{
    public enum TcpListenerServerTypesEnum
    {
        Tcp,
        Ssl
    }
}
