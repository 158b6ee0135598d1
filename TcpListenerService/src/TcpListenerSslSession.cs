/*
 * Wraps a NetCoreServer SSL session around a ListenerTcpSessionHelper created with the SSL flag
 * set. It forwards the receive, connect, disconnect, error and handshake callbacks to that helper
 * along with this session's Id. Each received chunk gets one reply, and then the connection is
 * closed.
 */
using NetCoreServer;
using System.Net.Sockets;
using ElraRa.Infrastructure.Communication;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace TcpListenerService
{
    public class TcpListenerSslSession : SslSession
    {
        private readonly Logger _logger = new Logger(typeof(TcpListenerSslSession), ElraRaLogicalUnit.TCPServiceListener);

        private readonly ListenerTcpSessionHelper _sessionHelper;

        public TcpListenerSslSession(SslServer server, IConnectionTimeoutContainerHelper connectionTimeoutContainer) : base(server)
        {
            _sessionHelper = new ListenerTcpSessionHelper(true, connectionTimeoutContainer);
        }
        protected override void OnReceived(byte[] buffer, long offset, long size)
        {
            int? nonimmeidateCommandId = null;
            // The helper returns an empty list when handling fails, so an empty array is sent in
            // that case.
            var reactiveResponse = _sessionHelper.OnReceived(buffer, offset, size, this.Id, out nonimmeidateCommandId);
            Send(reactiveResponse.ToArray());

            // The command is marked as sent only after Send has been called for the ack.
            if (nonimmeidateCommandId.HasValue)
            {
                NonImmediateCommandCache.SetNonImmediateCommandToSent(nonimmeidateCommandId.Value);
            }

            // Closing after each receive limits a connection to one request and one reply.
            Disconnect();
        }

        protected override void OnConnected()
        {
            _sessionHelper.OnConnected(this.Id);
        }

        protected override void OnDisconnected()
        {
            _sessionHelper.OnDisconnected(this.Id);
        }

        protected override void OnError(SocketError error)
        {
            _sessionHelper.OnError(this.Id, error);
        }

        protected override void OnHandshaked()
        {
            _sessionHelper.OnHandshaked(this.Id);
        }

        protected override void OnHandshaking()
        {
            _sessionHelper.OnHandshaking(this.Id);
        }
    }
}
