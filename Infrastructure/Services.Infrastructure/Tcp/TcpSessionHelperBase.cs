/*
 * Base for session helpers. Connecting and the TLS handshake add the session id to a shared
 * timeout container, disconnecting removes it, and each event is logged. Errors are only logged,
 * so a session that fails stays in the container until it disconnects. Derived helpers supply the
 * logger and turn a received buffer slice into a byte list and an optional command id.
 */
using System.Net.Sockets;
using ElraRa.Infrastructure.Communication;
using ElraRa.Infrastructure.Logging;

namespace Services.Infrastructure.Tcp
{
    /// <summary>
    /// The session logic shared by TCP and TLS sessions: keeps the session's last-seen time in the
    /// connection timeout container and logs its life; the derived helper answers the received data.
    /// </summary>
    public abstract class TcpSessionHelperBase
    {
        private readonly IConnectionTimeoutContainerHelper _connectionTimeoutContainer;

        protected TcpSessionHelperBase(bool isSsl, IConnectionTimeoutContainerHelper connectionTimeoutContainer)
        {
            IsSsl = isSsl;
            _connectionTimeoutContainer = connectionTimeoutContainer;
            // CreateLoggerInstance runs inside this base constructor, before the derived
            // constructor body, so the override must not use fields that body sets.
            Logger = CreateLoggerInstance();
        }

        public bool IsSsl { get; }

        protected Logger Logger { get; }

        protected abstract Logger CreateLoggerInstance();

        public abstract List<byte> OnReceived(byte[] buffer, long offset, long size, Guid sessionId, out int? nonimmeidateCommandId);

        public virtual void OnConnected(Guid sessionId)
        {
            _connectionTimeoutContainer.Add(sessionId);
            Logger.Info(nameof(OnConnected), sessionId, $"SSL={IsSsl}");
        }

        public virtual void OnDisconnected(Guid sessionId)
        {
            // Removing the id here is what ends its tracking; OnError does not.
            _connectionTimeoutContainer.Remove(sessionId);
            Logger.Info(nameof(OnDisconnected), sessionId, $"SSL={IsSsl}");
        }

        public virtual void OnError(Guid sessionId, SocketError error)
        {
            Logger.ErrorWithoutException(nameof(OnError), sessionId, error, $"SSL={IsSsl}");
        }

        public virtual void OnHandshaking(Guid sessionId)
        {
            Logger.Info(nameof(OnHandshaking), sessionId);
        }

        public virtual void OnHandshaked(Guid sessionId)
        {
            // Added again after a TLS handshake, on top of OnConnected's add; the container
            // decides how it treats an id it already holds.
            _connectionTimeoutContainer.Add(sessionId);
            Logger.Info(nameof(OnHandshaked), sessionId);
        }
    }
}
