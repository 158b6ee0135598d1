/*
 * Runs as a background service that starts the TCP, SSL and HTTPS listeners from JSON settings.
 * StartAsyncInternal registers the shared task counter before execution begins.
 * ExecuteAsyncInternal then reads the TCP settings, resolves one ITcpListenerServer per enabled
 * section by enum name, initialises each one and starts them together, and afterwards does the
 * same for the HTTPS server. Missing or blank settings are logged and raised as
 * BaseServerException. Started servers are kept in lists so that StopAsyncInternal can stop the
 * TCP ones.
 */
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Configuration;
using Services.Infrastructure;
using ElraRa.Infrastructure.Configuration;
using ElraRa.Infrastructure.EnvironmentVariables;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.QueueMonitoring;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Utilities;

namespace TcpListenerService
{
    public class TcpListenerServiceHandler : BackgroundServiceBase
    {
        /// <summary>
        /// Holds the TCP and SSL servers created in ExecuteAsyncInternal; StopAsyncInternal stops
        /// them and then empties the list.
        /// </summary>
        private readonly List<TcpListenerService.ITcpListenerServer> _tcpListenerServers = new List<ITcpListenerServer>();

        /// <summary>
        /// Holds the server built from the HTTP settings when their HTTPS section is enabled.
        /// </summary>
        private readonly List<TcpListenerService.HttpListener.IHttpListenerServer> _httplistenerServers = new List<HttpListener.IHttpListenerServer>();

        public TcpListenerServiceHandler(
            ServiceBrokerConfigurationCollection serviceBrokerConfigurationCollection,
            IServiceBrokerCache serviceBrokerCache, ISystemMonitorTasksManager
            systemMonitorTasksManager) : base(serviceBrokerConfigurationCollection, serviceBrokerCache, systemMonitorTasksManager, true)
        {
        }

        protected override void StartAsyncInternal(CancellationToken cancellationToken)
        {
            // Must run before any session is created, because ListenerTcpSessionHelper resolves
            // this counter by name into a static field.
            InitDataCounter();
        }

        protected override Task ExecuteAsyncInternal(CancellationToken stoppingToken)
        {
            // ----------------------------------
            // TCP Servers Initialization and Start
            // ----------------------------------

            var tcpListenerConfiguration = ConfigurationReaderHandler.Instance.GetValue(EnvironmentVariableTypesEnum.TcpListenerConfiguration, string.Empty);

            // A blank value stops startup here, before any server has been created.
            if (string.IsNullOrWhiteSpace(tcpListenerConfiguration))
            {
                Logger.ErrorWithoutException(nameof(ExecuteAsync), $"Configuration value for {nameof(EnvironmentVariableTypesEnum.TcpListenerConfiguration)} could not be read!");
                throw new ElraRa.Infrastructure.Exceptions.BaseServerException($"Configuration value for {nameof(EnvironmentVariableTypesEnum.TcpListenerConfiguration)} could not be read!");
            }

            // Each section is optional. A missing section deserializes as null and is skipped
            // below, as is one with enabled set to false.
            var tcpServerParameters = TcpListenerServerInitParameters.LoadFromJsonString(tcpListenerConfiguration);

            // Init & TCP Listener Servers
            if (tcpServerParameters.Tcp != null && tcpServerParameters.Tcp.Enabled)
            {
                // The enum name, "Tcp" here, is the registration key, so an implementation must be
                // registered under that name; the SSL branch uses "Ssl" the same way.
                var tcplistenerServer = IocManager.Instance.Resolve<ITcpListenerServer>(TcpListenerServerTypesEnum.Tcp.ToString());
                tcplistenerServer.Init(tcpServerParameters.Tcp);
                _tcpListenerServers.Add(tcplistenerServer);
            }

            if (tcpServerParameters.Ssl != null && tcpServerParameters.Ssl.Enabled)
            {
                var sslLlistenerServer = IocManager.Instance.Resolve<ITcpListenerServer>(TcpListenerServerTypesEnum.Ssl.ToString());
                sslLlistenerServer.Init(tcpServerParameters.Ssl);
                _tcpListenerServers.Add(sslLlistenerServer);
            }

            // Start TCP Servers
            Parallel.ForEach(_tcpListenerServers, (server) => server.Start());

            // ----------------------------------
            // HTTP Servers Initialization and Start
            // ----------------------------------

            var httplistenerConfiguration = ConfigurationReaderHandler.Instance.GetValue(EnvironmentVariableTypesEnum.HttpListenerConfiguration, string.Empty);

            // This check runs after the TCP servers have already been started, so a missing HTTP
            // setting throws while those servers are running.
            if (string.IsNullOrWhiteSpace(httplistenerConfiguration))
            {
                Logger.ErrorWithoutException(nameof(ExecuteAsync), $"Configuration value for {nameof(EnvironmentVariableTypesEnum.HttpListenerConfiguration)} could not be read!");
                throw new ElraRa.Infrastructure.Exceptions.BaseServerException($"Configuration value for {nameof(EnvironmentVariableTypesEnum.HttpListenerConfiguration)} could not be read!");
            }

            var httpServerParameters = HttpListener.HttpListenerServerInitParameters.LoadFromJsonString(httplistenerConfiguration);

            // Only the HTTPS section decides whether a server is created. The whole parameter
            // object is passed in, so that server also opens the plain HTTP port when its section
            // is enabled, while an enabled HTTP section on its own creates no server.
            if (httpServerParameters.Https != null && httpServerParameters.Https.Enabled)
            {
                var httpsLlistenerServer = IocManager.Instance.Resolve<HttpListener.IHttpListenerServer>(TcpListenerService.HttpListener.HttpListenerServerTypesEnum.Https.ToString());
                httpsLlistenerServer.Init(httpServerParameters);
                _httplistenerServers.Add(httpsLlistenerServer);
            }

            // Start HTTP Servers
            Parallel.ForEach(_httplistenerServers, (server) => server.Start());

            // Reached only after the HTTP Parallel.ForEach returns. HttpsListenerServer.Start
            // calls WebApplication.Run, which blocks until the host shuts down, so when an HTTPS
            // server exists this line waits until then.
            return Task.CompletedTask;
        }

        private static void InitDataCounter()
        {
            var dataCounter = new DataCounter();
            // Defaults to 200 when the setting is absent.
            var maxNumberOfConcurrentProcessingTasks = ConfigurationReaderHandler.Instance.GetValue(EnvironmentVariableTypesEnum.MaxNumberOfProcessingTasks, 200);
            dataCounter.Init(maxNumberOfConcurrentProcessingTasks, null);
            // Registered under the setting's name, the same key ListenerTcpSessionHelper resolves.
            IocManager.Instance.RegisterInstance(dataCounter, EnvironmentVariableTypesEnum.MaxNumberOfProcessingTasks.ToString());
        }

        protected override Task StopAsyncInternal(CancellationToken cancellationToken)
        {
            // Each TCP server's Stop runs in parallel, and the list is then cleared so a later
            // call finds nothing to stop.
            Parallel.ForEach(_tcpListenerServers, (server) => server.Stop());
            _tcpListenerServers.Clear();
            return Task.CompletedTask;
        }

        protected override Logger GetLoggerInstance()
        {
            return new Logger(typeof(TcpListenerServiceHandler), ElraRaLogicalUnit.TCPServiceListener);
        }
    }
}
