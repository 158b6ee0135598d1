/*
 * Builds the TLS listener. CreateServer, called from the base Init, reads the SSL configuration
 * and loads the PKCS#12 certificate from a path based at the service root. It then returns an
 * SslServer that allows TLS 1.2 and 1.3. Start, Stop and idle-session disconnects come unchanged
 * from TcpListenerServer.
 */
using System.Net;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using NetCoreServer;
using ElraRa.Infrastructure.Communication;
using ElraRa.Infrastructure.InfrastructureBootstrapper.Core;
using ElraRa.Infrastructure.Utilities.Service;

namespace TcpListenerService
{
    /// <summary>
    /// TLS twin of TcpListenerServer: the certificate file (relative to the service root) and its password come
    /// from the "ssl" section; each connection is a TcpListenerSslSession.
    /// </summary>
    public class TcpListenerSslServer : TcpListenerServer
    {
        public TcpListenerSslServer(IConnectionTimeoutContainerHelper connectionTimeoutContainer) : base(connectionTimeoutContainer)
        {
        }

        protected override TcpServer CreateServer(TcpListenerServerInitParametersBase initParameters)
        {
            // Init must be given a TcpListenerServerInitParametersSslConfiguration; any other
            // parameters type throws InvalidCastException here.
            var sslParameters = (TcpListenerServerInitParametersSslConfiguration)initParameters;
            // If CertificatePath is absolute, Path.Combine returns it as is and the service root
            // is ignored.
            var certificatePath = Path.Combine(ServiceUtilitiesHelper.GetServiceRootPath(), sslParameters.CertificatePath);
            // A missing file or a wrong password throws here, during Init, before any socket is
            // opened.
            var certificate = X509CertificateLoader.LoadPkcs12FromFile(certificatePath, sslParameters.CertificatePassword);
            return new Server(new SslContext(SslProtocols.Tls12 | SslProtocols.Tls13, certificate), IPAddress.Any, initParameters.Port, ConnectionTimeoutContainer);
        }

        private class Server : SslServer
        {
            private readonly IConnectionTimeoutContainerHelper _connectionTimeoutContainer;

            public Server(SslContext context, IPAddress address, int port, IConnectionTimeoutContainerHelper connectionTimeoutContainer) : base(context, address, port)
            {
                _connectionTimeoutContainer = connectionTimeoutContainer;
            }

            protected override TcpSession CreateSession()
            {
                return new TcpListenerSslSession(this, _connectionTimeoutContainer);
            }
        }
    }
}
