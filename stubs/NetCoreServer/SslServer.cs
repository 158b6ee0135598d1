// Stands in for NetCoreServer's SslServer (package not served): a TcpServer whose sessions speak TLS with its SslContext.
using System.Net;

namespace NetCoreServer
{
    public abstract class SslServer : TcpServer
    {
        protected SslServer(SslContext context, IPAddress address, int port) : base(address, port)
        {
            Context = context;
        }

        public SslContext Context { get; }
    }
}
