using ElraRa.Infrastructure.InfrastructureBootstrapper.Core;

namespace TcpListenerService
{
    /// <summary>
    /// Defines the TCP listener server dependencies. Supporting both servivce types TCPListenerServerTypesEnum
    /// </summary>
    public interface ITcpListenerServer
    {
        /// <summary>
        /// Parameters must derive from the shared TCP init base, so the same interface serves both
        /// plain and TLS servers.
        /// </summary>
        void Init<TParameters>(TParameters initParameters) where TParameters : TcpListenerServerInitParametersBase;
        bool Start();
        bool Stop();
    }
}
