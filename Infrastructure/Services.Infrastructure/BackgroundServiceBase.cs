/*
 * Base for hosted services configured with the broker consumer names and a publisher-only flag.
 * Each derived service supplies four hooks: a logger, a synchronous start step, its execute work,
 * and an asynchronous stop step. On startup the base logs the configuration, runs the start hook,
 * lets BackgroundService start the work, and then registers the running task with the system
 * monitor under the service's class name.
 */
using ElraRa.Infrastructure.Interfaces.QueueMonitoring;
using ElraRa.Infrastructure.Logging;
using Microsoft.Extensions.Hosting;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Configuration;

namespace Services.Infrastructure
{
    /// <summary>
    /// A hosted service: StartAsync, ExecuteAsync and StopAsync call the derived service's *Internal methods.
    /// </summary>
    public abstract class BackgroundServiceBase : BackgroundService
    {
        protected BackgroundServiceBase(ServiceBrokerConfigurationCollection serviceBrokerConfigurationCollection, IServiceBrokerCache serviceBrokerCache,
            ISystemMonitorTasksManager systemMonitorTasksManager, bool isPublisherOnly)
        {
            ServiceBrokerConfigurationCollection = serviceBrokerConfigurationCollection;
            ServiceBrokerCache = serviceBrokerCache;
            SystemMonitorTasksManager = systemMonitorTasksManager;
            IsPublisherOnly = isPublisherOnly;
            // GetLoggerInstance runs inside this base constructor, before the derived constructor
            // body, so the override cannot rely on fields that body sets.
            Logger = GetLoggerInstance();
        }

        protected Logger Logger { get; }

        protected ServiceBrokerConfigurationCollection ServiceBrokerConfigurationCollection { get; }

        protected IServiceBrokerCache ServiceBrokerCache { get; }

        protected ISystemMonitorTasksManager SystemMonitorTasksManager { get; }

        protected bool IsPublisherOnly { get; }

        public override Task StartAsync(CancellationToken cancellationToken)
        {
            // An empty configuration list is logged as an empty string.
            Logger.Info(nameof(StartAsync), $"PublisherOnly: {IsPublisherOnly}", string.Join(",", ServiceBrokerConfigurationCollection));
            // The start hook runs synchronously before base.StartAsync, which starts ExecuteAsync,
            // so its setup is in place when the execute work begins.
            StartAsyncInternal(cancellationToken);
            var result = base.StartAsync(cancellationToken);
            // ExecuteTask is the task that base.StartAsync got from ExecuteAsync, and it is set
            // only by that call, so registration must follow it.
            SystemMonitorTasksManager.AddTask(GetType().Name, ExecuteTask);
            return result;
        }

        protected override Task ExecuteAsync(CancellationToken stoppingToken)
        {
            // Task.Run keeps synchronous code at the start of the derived work from blocking host
            // startup; an already cancelled token skips the work.
            return Task.Run(() => ExecuteAsyncInternal(stoppingToken), stoppingToken);
        }

        public override async Task StopAsync(CancellationToken cancellationToken)
        {
            Logger.Info(nameof(StopAsync));
            // The derived stop runs before base.StopAsync cancels the stopping token and waits for
            // the execute task.
            await StopAsyncInternal(cancellationToken);
            await base.StopAsync(cancellationToken);
        }

        protected abstract void StartAsyncInternal(CancellationToken cancellationToken);

        protected abstract Task ExecuteAsyncInternal(CancellationToken stoppingToken);

        protected abstract Task StopAsyncInternal(CancellationToken cancellationToken);

        protected abstract Logger GetLoggerInstance();
    }
}
