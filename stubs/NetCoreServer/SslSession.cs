// Stands in for NetCoreServer's SslSession (package not served): a session that runs the TLS handshake over SslStream first.
using System.Net.Security;
using System.Net.Sockets;

namespace NetCoreServer
{
    public abstract class SslSession : TcpSession
    {
        private readonly SslServer _server;

        protected SslSession(SslServer server) : base(server)
        {
            _server = server;
        }

        protected override async Task<Stream> OpenStreamAsync(NetworkStream stream)
        {
            OnHandshaking();
            var sslStream = new SslStream(stream, false);
            await sslStream.AuthenticateAsServerAsync(new SslServerAuthenticationOptions
            {
                ServerCertificate = _server.Context.Certificate,
                EnabledSslProtocols = _server.Context.Protocols
            });
            OnHandshaked();
            return sslStream;
        }

        /// <summary>
        /// Both hooks are abstract here, so every subclass must override them; NetCoreServer's
        /// SslSession declares them virtual with empty bodies.
        /// </summary>
        protected abstract void OnHandshaking();

        protected abstract void OnHandshaked();
    }
}
