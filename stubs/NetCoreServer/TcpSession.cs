// Stands in for NetCoreServer's TcpSession (package not served): one accepted connection, read until it closes.
using System.Net.Sockets;

namespace NetCoreServer
{
    /// <summary>
    /// This class is abstract here, with abstract handlers, while NetCoreServer's TcpSession is
    /// concrete and its On* handlers are virtual with empty bodies.
    /// </summary>
    public abstract class TcpSession
    {
        private Socket _socket;
        private Stream _stream;
        private int _disconnected;

        protected TcpSession(TcpServer server)
        {
            Server = server;
        }

        public Guid Id { get; } = Guid.NewGuid();

        public TcpServer Server { get; }

        public bool IsConnected => _disconnected == 0;

        internal async Task RunAsync(Socket socket)
        {
            _socket = socket;
            try
            {
                OnConnected();
                _stream = await OpenStreamAsync(new NetworkStream(socket, true));
                var buffer = new byte[8192];
                int size;
                while (IsConnected && (size = await _stream.ReadAsync(buffer)) > 0)
                {
                    OnReceived(buffer, 0, size);
                }
            }
            catch (Exception ex)
            {
                if (IsConnected)
                {
                    OnError(ex is SocketException se ? se.SocketErrorCode : (ex.InnerException as SocketException)?.SocketErrorCode ?? SocketError.SocketError);
                }
            }
            Disconnect();
        }

        protected virtual Task<Stream> OpenStreamAsync(NetworkStream stream)
        {
            return Task.FromResult<Stream>(stream);
        }

        /// <summary>
        /// Send does no connection check, so sending on a closed session throws here, where
        /// NetCoreServer's Send returns 0.
        /// </summary>
        public virtual long Send(byte[] buffer)
        {
            _stream.Write(buffer);
            _stream.Flush();
            return buffer.Length;
        }

        public virtual bool Disconnect()
        {
            if (Interlocked.Exchange(ref _disconnected, 1) == 1)
            {
                return false;
            }

            _stream?.Dispose();
            _socket.Dispose();
            Server.UnregisterSession(Id);
            OnDisconnected();
            return true;
        }

        protected abstract void OnConnected();

        protected abstract void OnDisconnected();

        protected abstract void OnReceived(byte[] buffer, long offset, long size);

        protected abstract void OnError(SocketError error);
    }
}
