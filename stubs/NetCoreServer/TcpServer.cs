// Stands in for NetCoreServer's TcpServer (package not served): a listening Socket that creates one session per connection.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;

namespace NetCoreServer
{
    /// <summary>
    /// This class is abstract here, with an abstract CreateSession, while NetCoreServer's TcpServer
    /// is a concrete class whose virtual CreateSession returns a plain TcpSession.
    /// </summary>
    public abstract class TcpServer
    {
        private readonly ConcurrentDictionary<Guid, TcpSession> _sessions = new ConcurrentDictionary<Guid, TcpSession>();
        private Socket _listener;

        protected TcpServer(IPAddress address, int port)
        {
            Address = address;
            Port = port;
        }

        public IPAddress Address { get; }

        public int Port { get; }

        public virtual bool Start()
        {
            var listener = new Socket(Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            listener.Bind(new IPEndPoint(Address, Port));
            listener.Listen();
            if (Interlocked.CompareExchange(ref _listener, listener, null) != null)
            {
                listener.Dispose();
                return false;
            }

            _ = AcceptAsync(listener);
            return true;
        }

        public virtual bool Stop()
        {
            var listener = Interlocked.Exchange(ref _listener, null);
            if (listener == null)
            {
                return false;
            }

            listener.Dispose();
            foreach (var session in _sessions.Values)
            {
                session.Disconnect();
            }
            return true;
        }

        public TcpSession FindSession(Guid id)
        {
            return _sessions.TryGetValue(id, out var session) ? session : null;
        }

        protected abstract TcpSession CreateSession();

        internal void UnregisterSession(Guid id)
        {
            _sessions.TryRemove(id, out _);
        }

        private async Task AcceptAsync(Socket listener)
        {
            while (true)
            {
                Socket socket;
                try
                {
                    socket = await listener.AcceptAsync();
                }
                catch (Exception ex) when (ex is SocketException or ObjectDisposedException)
                {
                    return;
                }

                var session = CreateSession();
                _sessions[session.Id] = session;
                _ = session.RunAsync(socket);
            }
        }
    }
}
