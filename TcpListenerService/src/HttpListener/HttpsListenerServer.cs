/*
 * Hosts an ASP.NET Core server whose Kestrel endpoints and controllers come from the parsed HTTP
 * settings. Init builds and fully configures the WebApplication and keeps it in _server, so it
 * must run before Start or Stop, which both use that field. Start runs the server on the calling
 * thread and Stop asks it to shut down; both log their entry, and both log and rethrow any
 * failure. The certificate file named in the HTTPS section is resolved against the service root
 * directory before Kestrel is given it.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.DependencyInjection;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Utilities.Service;

namespace TcpListenerService.HttpListener
{
    public class HttpsListenerServer : IHttpListenerServer
    {
        protected readonly Logger Logger = new Logger(typeof(TcpListenerServer), ElraRaLogicalUnit.HttpServiceListener);

        private WebApplication _server;

        public void Init<TParameters>(TParameters initParameters) where TParameters : HttpListenerServerInitParameters
        {
            var builder = WebApplication.CreateBuilder();

            // Configure Kestrel with both HTTP and HTTPS support
            builder.WebHost.UseKestrel(options =>
            {
                // Configure HTTP endpoint if enabled
                if (initParameters.Http != null && initParameters.Http.Enabled)
                {
                    // ListenAnyIP binds the port on every IPv4 and IPv6 interface. The plain HTTP
                    // endpoint is set up in this class even though TcpListenerServiceHandler
                    // creates this server based on the HTTPS section.
                    options.ListenAnyIP(initParameters.Http.Port);
                }

                // Configure HTTPS endpoint if enabled
                if (initParameters.Https != null && initParameters.Https.Enabled)
                {
                    options.ListenAnyIP(initParameters.Https.Port, listenOptions =>
                    {
                        // The relative certificate path from configuration is turned into a full
                        // path first, while the password is passed on as given.
                        listenOptions.UseHttps(GetCertificateFilePath(initParameters.Https.CertificatePath), initParameters.Https.CertificatePassword);
                    });
                }
            });

            // Add services to the container
            builder.Services.AddControllers();

            // Build the WebApplication
            _server = builder.Build();

            // Configure the HTTP request pipeline
            _server.MapControllers();
        }

        public bool Start()
        {
            Logger.Info($"{nameof(HttpsListenerServer)}.{nameof(Start)}", LoggingMethodType.MethodEntry, MethodPhase.Start);
            try
            {
                // WebApplication.Run blocks until the host shuts down, so true is returned only
                // after the server has stopped, not when it begins listening.
                _server.Run();
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"{nameof(HttpsListenerServer)}.{nameof(Start)}");
                throw;
            }
        }

        public bool Stop()
        {
            Logger.Info($"{nameof(HttpsListenerServer)}.{nameof(Stop)}", LoggingMethodType.MethodEntry, MethodPhase.Start);
            try
            {
                // The returned task is not awaited, so true means the shutdown was requested, not
                // that it has finished.
                _server.StopAsync();
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"{nameof(HttpsListenerServer)}.{nameof(Stop)}");
                throw;
            }
        }

        /// <summary>
        /// Path.Combine joins the service root with the configured path, e.g. root "/app" and
        /// "certs/server.pfx" give "/app/certs/server.pfx". If the configured path is already
        /// rooted, Combine returns it unchanged.
        /// </summary>
        private string GetCertificateFilePath(string certificateFileRelativePath)
        {
            var projextRootPath = ServiceUtilitiesHelper.GetServiceRootPath();
            var certificatePath = Path.Combine(projextRootPath, certificateFileRelativePath);

            Logger.Info($"{nameof(HttpsListenerServer)}.{nameof(GetCertificateFilePath)}", $"Certificate Path: {certificatePath}");

            return certificatePath;
        }
    }
}
