/*
 * Wraps a NetCoreServer TcpServer. The constructor subscribes to the timeout container's
 * OnRemoveSessions, Init builds the server through the overridable CreateServer, and Start and
 * Stop pass straight through to it. Init must run before Start or Stop, because _server is null
 * until then. The nested Server gives the same timeout container to each TcpListenerTcpSession it
 * creates, and DisconnectSessions finds those sessions by id when the container reports them.
 */
using System.Net;
using NetCoreServer;
using ElraRa.Infrastructure.Communication;
using ElraRa.Infrastructure.InfrastructureBootstrapper.Core;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace TcpListenerService
{
    /// <summary>
    /// TCP listener on all addresses at the configured port; each connection is a TcpListenerTcpSession.
    /// Sessions the timeout container reports as idle are disconnected.
    /// </summary>
    public class TcpListenerServer : ITcpListenerServer
    {
        protected readonly Logger Logger = new Logger(typeof(TcpListenerServer), ElraRaLogicalUnit.TCPServiceListener);

        protected readonly IConnectionTimeoutContainerHelper ConnectionTimeoutContainer;

        private TcpServer _server;

        public TcpListenerServer(IConnectionTimeoutContainerHelper connectionTimeoutContainer)
        {
            ConnectionTimeoutContainer = connectionTimeoutContainer;
            // Subscribed before Init has built a server; the null check in DisconnectSessions
            // makes such an early report do nothing.
            ConnectionTimeoutContainer.OnRemoveSessions += DisconnectSessions;
        }

        public void Init<TParameters>(TParameters initParameters) where TParameters : TcpListenerServerInitParametersBase
        {
            Logger.Info($"{GetType().Name}.{nameof(Init)}", initParameters.ToString());
            _server = CreateServer(initParameters);
        }

        public bool Start()
        {
            Logger.Info($"{GetType().Name}.{nameof(Start)}", LoggingMethodType.MethodEntry, MethodPhase.Start);
            return _server.Start();
        }

        public bool Stop()
        {
            Logger.Info($"{GetType().Name}.{nameof(Stop)}", LoggingMethodType.MethodEntry, MethodPhase.Start);
            return _server.Stop();
        }

        /// <summary>
        /// TcpListenerSslServer overrides this to build a TLS server on the same port with the same
        /// container.
        /// </summary>
        protected virtual TcpServer CreateServer(TcpListenerServerInitParametersBase initParameters)
        {
            return new Server(IPAddress.Any, initParameters.Port, ConnectionTimeoutContainer);
        }

        private void DisconnectSessions(List<Guid> sessionIds)
        {
            foreach (var sessionId in sessionIds)
            {
                // FindSession gives null for an id no longer held, so sessions that have already
                // closed are skipped.
                _server?.FindSession(sessionId)?.Disconnect();
            }
        }

        private class Server : TcpServer
        {
            private readonly IConnectionTimeoutContainerHelper _connectionTimeoutContainer;

            public Server(IPAddress address, int port, IConnectionTimeoutContainerHelper connectionTimeoutContainer) : base(address, port)
            {
                _connectionTimeoutContainer = connectionTimeoutContainer;
            }

            protected override TcpSession CreateSession()
            {
                return new TcpListenerTcpSession(this, _connectionTimeoutContainer);
            }
        }
    }
}
