/*
 * Plain-TCP counterpart of the SSL session. It builds a ListenerTcpSessionHelper with the SSL flag
 * off and forwards the receive, connect, disconnect and error callbacks to it using this session's
 * Id; it has no handshake step.
 */
using NetCoreServer;
using System.Net.Sockets;
using ElraRa.Infrastructure.Communication;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace TcpListenerService
{
    public class TcpListenerTcpSession : TcpSession
    {
        private readonly ListenerTcpSessionHelper _sessionHelper;

        public TcpListenerTcpSession(TcpServer server, IConnectionTimeoutContainerHelper connectionTimeoutContainer) : base(server)
        {
            _sessionHelper = new ListenerTcpSessionHelper(false, connectionTimeoutContainer);
        }

        protected override void OnReceived(byte[] buffer, long offset, long size)
        {
            int? nonimmeidateCommandId = null;
            // Decoding, event handling and ack building happen in the helper. This method only
            // sends the result, records any non-immediate command as sent, and disconnects.
            var reactiveResponse = _sessionHelper.OnReceived(buffer, offset, size, this.Id, out nonimmeidateCommandId);
            Send(reactiveResponse.ToArray());

            if (nonimmeidateCommandId.HasValue) { 
                    NonImmediateCommandCache.SetNonImmediateCommandToSent(nonimmeidateCommandId.Value);
            }

            // The session is closed after each reply, even when the reply is empty.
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
    }
}
