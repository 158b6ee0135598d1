/*
 * Builds and runs the back-end host, with the IocManager container as the main registry of
 * services. CreateHost clears the container, calls one Register method per part in a fixed order,
 * and builds a host that has not started yet; Main then runs it. The listener part is the only one
 * that adds a hosted service to the host builder, and it resolves that service from IocManager.
 * Before the host is built, self-signed certificate files are written for the TLS and HTTPS
 * listeners when their configuration enables them and no file exists yet.
 */
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using BL.Communications.ConnectionHandling;
using ElraRa.Infrastructure.Communication;
using ElraRa.Infrastructure.Configuration;
using ElraRa.Infrastructure.EnvironmentVariables;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.QueueMonitoring;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.TimerUtils;
using ElraRa.Infrastructure.Utilities.Service;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Configuration;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Services;
using TcpListenerService;
using TcpListenerService.Controllers;
using TcpListenerService.HttpListener;

namespace BackEndHost
{
    /// <summary>
    /// The composition root: creates the parts' classes, registers them in IocManager under the names the files
    /// resolve, and runs the services until stopped. One Register method per part.
    /// </summary>
    public static partial class Program
    {
        private const int SessionTimeoutSeconds = 60;

        private static readonly Logger Logger = new Logger(typeof(Program), ElraRaLogicalUnit.Backend);

        public static Task Main(string[] args)
        {
            // RunAsync starts the host and the returned task completes only when the host has shut
            // down.
            return CreateHost(args).RunAsync();
        }

        /// <summary>
        /// Registers everything (in a fresh container) and returns the host, not yet started.
        /// </summary>
        public static IHost CreateHost(string[] args = null)
        {
            IocManager.Instance.Reset();
            var builder = Microsoft.Extensions.Hosting.Host.CreateApplicationBuilder(args ?? Array.Empty<string>());
            RegisterBroker();
            RegisterCommunications();
            RegisterCredentials();
            RegisterDataAccess();
            RegisterFacade();
            RegisterListener(builder.Services);
            RegisterMaintenance(builder.Services);
            // This call stays last because it skips every interface that already has a component.
            // If it ran earlier, it would add its own transient types for interfaces that a later
            // part also registers.
            RegisterDataObjects();
            return builder.Build();
        }

        /// <summary>
        /// The data objects that the parts resolve to fill (a new one per resolve): each Infrastructure class with a
        /// parameterless constructor that implements the interface named after it ("I" + its name) and that no part has registered.
        /// </summary>
        private static void RegisterDataObjects()
        {
            var kernel = IocManager.Instance.Container.Kernel;
            // GetConstructor with Type.EmptyTypes finds only a public parameterless constructor,
            // so classes that need arguments are left out.
            foreach (var type in typeof(IocManager).Assembly.GetTypes().Where(o => o.IsClass && !o.IsAbstract && !o.IsGenericTypeDefinition && o.GetConstructor(Type.EmptyTypes) != null))
            {
                // The interface is matched by name among those the class implements. For example,
                // a class Abc is paired with IAbc, and a class without such an interface is
                // skipped.
                var service = type.GetInterface("I" + type.Name);
                if (service != null && !kernel.HasComponent(service))
                {
                    IocManager.Instance.RegisterType(service, type, transient: true);
                }
            }
        }

        private static void RegisterBroker()
        {
            // The cache is registered as its existing shared instance, and the monitor and
            // configuration collection are registered as single objects created here.
            IocManager.Instance.RegisterInstance<IServiceBrokerCache>(ServiceBrokerCache.Instance);
            IocManager.Instance.RegisterInstance<ISystemMonitorTasksManager>(new SystemMonitorTasksManager());
            IocManager.Instance.RegisterInstance(new ServiceBrokerConfigurationCollection());
            IocManager.Instance.RegisterType(typeof(IServerMessagePayloadFactory), typeof(ServerMessagePayloadFactory));
            IocManager.Instance.RegisterType(typeof(IServerMessageBuilder), typeof(ServerMessageBuilder));
        }

        /// <summary>
        /// 008: the TCP, TLS and HTTPS listeners, run by TcpListenerServiceHandler.
        /// </summary>
        private static void RegisterListener(IServiceCollection services)
        {
            // Each registration is named after the enum value's ToString text, so any lookup by
            // server type must use that same text.
            IocManager.Instance.RegisterType(typeof(ITcpListenerServer), typeof(TcpListenerServer), TcpListenerServerTypesEnum.Tcp.ToString());
            IocManager.Instance.RegisterType(typeof(ITcpListenerServer), typeof(TcpListenerSslServer), TcpListenerServerTypesEnum.Ssl.ToString());
            IocManager.Instance.RegisterType(typeof(IHttpListenerServer), typeof(HttpsListenerServer), HttpListenerServerTypesEnum.Https.ToString());
            IocManager.Instance.RegisterType(typeof(TcpListenerServiceHandler), typeof(TcpListenerServiceHandler));
            // The web application finds its controllers in the application's assembly: the listener's.
            Environment.SetEnvironmentVariable("ASPNETCORE_APPLICATIONNAME", typeof(EventsController).Assembly.GetName().Name);
            // The certificate files are written during registration, before the host is built and
            // before any listener starts.
            CreateListenerCertificates();
            // The factory resolves the handler from IocManager rather than the builder's service
            // collection, so its dependencies come from the registrations above.
            services.AddHostedService(_ => IocManager.Instance.Resolve<TcpListenerServiceHandler>());
        }

        private static void CreateListenerCertificates()
        {
            var tcpConfiguration = ConfigurationReaderHandler.Instance.GetValue(EnvironmentVariableTypesEnum.TcpListenerConfiguration, string.Empty);
            var httpConfiguration = ConfigurationReaderHandler.Instance.GetValue(EnvironmentVariableTypesEnum.HttpListenerConfiguration, string.Empty);
            // A blank setting, or a parse that returns null, leaves ssl null, and then no
            // certificate is made. The same applies to https below.
            var ssl = string.IsNullOrWhiteSpace(tcpConfiguration) ? null : TcpListenerServerInitParameters.LoadFromJsonString(tcpConfiguration)?.Ssl;
            var https = string.IsNullOrWhiteSpace(httpConfiguration) ? null : HttpListenerServerInitParameters.LoadFromJsonString(httpConfiguration)?.Https;
            if (ssl is { Enabled: true })
            {
                CreateCertificate(ssl.CertificatePath, ssl.CertificatePassword);
            }
            if (https is { Enabled: true })
            {
                CreateCertificate(https.CertificatePath, https.CertificatePassword);
            }
        }

        /// <summary>
        /// Makes a self-signed certificate for localhost at the configured path (under the service root) unless one is there.
        /// </summary>
        private static void CreateCertificate(string certificatePath, string password)
        {
            var path = Path.Combine(ServiceUtilitiesHelper.GetServiceRootPath(), certificatePath);
            // An existing file is kept as it is. Its expiry, host name and password are not
            // checked.
            if (File.Exists(path))
            {
                return;
            }

            // The request uses a 2048-bit RSA key, signed with SHA-256 and PKCS#1 padding.
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var alternativeNames = new SubjectAlternativeNameBuilder();
            alternativeNames.AddDnsName("localhost");
            alternativeNames.AddIpAddress(IPAddress.Loopback);
            request.CertificateExtensions.Add(alternativeNames.Build());
            // The certificate is valid from one day before now to one year after. For example, one
            // created at noon runs from noon yesterday to noon on the same day next year.
            using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
            // CreateDirectory creates any missing folders in the path and does nothing when they
            // already exist.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The PFX export includes the private key from CreateSelfSigned, protected by the
            // configured password.
            File.WriteAllBytes(path, certificate.Export(X509ContentType.Pfx, password));
            // Only the path is logged, never the password.
            Logger.Info(nameof(CreateCertificate), path);
        }
    }
}
