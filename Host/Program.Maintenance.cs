/*
 * Registers the maintenance side's services in the shared IocManager container and adds one hosted
 * service to the generic host. Job and parameters classes are found by scanning the assembly that
 * holds TimerEngine, so a new concrete job or parameters class is picked up without editing any
 * list. The remaining types are listed by hand as interface and class pairs. At run time the host
 * calls TimerEngineService.StartAsync, which resolves the engine and the heartbeat handler from
 * the container and then waits for the handler's StateChanged event. The first event reporting
 * Active calls ActivateTimerJobs, and StopAsync disposes both objects.
 */
using BL.Maintenance.ActivityProcess;
using BL.Maintenance.ADLAccounts;
using BL.Maintenance.ADLTask;
using BL.Maintenance.BackOffice;
using BL.Maintenance.ExternalParties.Bralatra;
using BL.Maintenance.Ftp;
using BL.Maintenance.HeartBeat;
using BL.Maintenance.MaintenanceJobs;
using BL.Maintenance.Notifications;
using BL.Maintenance.PushConfig;
using BL.Maintenance.ServicePackages;
using BL.Maintenance.Timer;
using BL.Maintenance.Timer.Jobs.Base;
using BL.Maintenance.Validation;
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Entites.BatchFiles;
using ElraRa.Infrastructure.heartBeat;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Account;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.ConfigurationFileCreation;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra;
using ElraRa.Infrastructure.Interfaces.Maintenance;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.Analyzer;
using ElraRa.Infrastructure.Interfaces.TimeZone;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.ServicePackages;
using ElraRa.Infrastructure.TimerUtils;
using ElraRa.Infrastructure.Utilities.Ftp;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using ServiceBroker.Delivery.Common.Dto.Payloads;
using ServiceBroker.Delivery.Common.Dto.Payloads.Timer;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace BackEndHost
{
    public static partial class Program
    {
        /// <summary>
        /// 003: the timer engine, its jobs (each under its class name, the class identifier of its configuration row) and
        /// their parameters (under their interface's name, as the data access resolves them), the maintenance,
        /// push-config and heartbeat consumers, the handlers, and the classes filled per call (a new one per resolve).
        /// The heartbeat election starts with the host; the timer engine, once this copy is elected.
        /// </summary>
        private static void RegisterMaintenance(IServiceCollection services)
        {
            var ioc = IocManager.Instance;
            // Abstract classes are skipped, so only concrete classes are registered. The list is
            // built once because both scans below filter it.
            var classes = typeof(TimerEngine).Assembly.GetTypes().Where(o => o.IsClass && !o.IsAbstract).ToList();
            // Matches any concrete class assignable to ITimerJob, directly or through a base
            // class. The registration name is the simple class name without namespace: a class
            // Jobs.PurgeJob is registered as "PurgeJob".
            foreach (var job in classes.Where(o => typeof(ITimerJob).IsAssignableFrom(o)))
            {
                ioc.RegisterType(typeof(ITimerJob), job, job.Name, transient: true);
            }
            // IsSubclassOf is strict, so TimerJobParameters itself never matches. Each derived
            // class is registered under the name of its own parameters interface.
            foreach (var parameters in classes.Where(o => o.IsSubclassOf(typeof(TimerJobParameters))))
            {
                // GetInterfaces also returns inherited interfaces, and Single throws unless
                // exactly one of them, other than ITimerJobParameters, derives from it; that
                // exception stops startup. Example: FooParameters : TimerJobParameters,
                // IFooParameters, with IFooParameters : ITimerJobParameters, gives the name
                // "IFooParameters". If IFooParameters itself derived from another such interface,
                // two interfaces would match and Single would throw.
                var name = parameters.GetInterfaces().Single(o => o != typeof(ITimerJobParameters) && typeof(ITimerJobParameters).IsAssignableFrom(o)).Name;
                ioc.RegisterType(typeof(ITimerJobParameters), parameters, name, transient: true);
            }
            // Registered under its interface's name, which is the same naming scheme the scan
            // above uses for parameters classes.
            ioc.RegisterType(typeof(ITimerJobDynamicParameters), typeof(TimerJobDynamicParameters), nameof(ITimerJobDynamicParameters), transient: true);
            // Two implementations of one interface, told apart only by the registration-name
            // constant on each class, so a resolve must pass the matching name.
            ioc.RegisterType(typeof(IVendorServicePackageAdditionalFeatures), typeof(VendorServicePackageAdditionalFeatures), VendorServicePackageAdditionalFeatures.RegistrationNameDefault, transient: true);
            ioc.RegisterType(typeof(IVendorServicePackageAdditionalFeatures), typeof(VendorServicePackageAdditionalFeaturesBralatra), VendorServicePackageAdditionalFeaturesBralatra.RegistrationNameBralatra, transient: true);

            // All four consumers share IServiceBrokerMessageConsumer, so their RegistrationName
            // constants must differ for each consumer to be resolvable on its own.
            ioc.RegisterType(typeof(IServiceBrokerMessageConsumer), typeof(MaintenanceJobConsumer), MaintenanceJobConsumer.RegistrationName);
            ioc.RegisterType(typeof(IServiceBrokerMessageConsumer), typeof(PushConfigTaskReaderServiceConsumer), PushConfigTaskReaderServiceConsumer.RegistrationName);
            ioc.RegisterType(typeof(IServiceBrokerMessageConsumer), typeof(FileGenerationTaskReaderServiceConsumer), FileGenerationTaskReaderServiceConsumer.RegistrationName);
            ioc.RegisterType(typeof(IServiceBrokerMessageConsumer), typeof(HeartBeatMessageConsumer), HeartBeatMessageConsumer.RegistrationName);

            // These handlers and services are registered without the transient flag, so each gets
            // IocManager's default lifetime.
            foreach (var (service, implementation) in new[]
            {
                (typeof(ITimerEngine), typeof(TimerEngine)), (typeof(ITimerJobsHandler), typeof(TimerJobsHandler)),
                (typeof(ITimerJobsExecutorEngine), typeof(TimerJobsExecutorEngine)), (typeof(IAnalyzerLongTermTasksHandler), typeof(AnalyzerLongTermTasksHandler)),
                (typeof(IMaintenanceHandler), typeof(MaintenanceHandler)), (typeof(IAdlTaskHandler), typeof(AdlTaskHandler)),
                (typeof(IAdlRulesHandler), typeof(AdlRulesHandler)), (typeof(IAdlConfigFileHandler), typeof(AdlConfigFileHandler)),
                (typeof(IFtpUtilityConfigurationLoader), typeof(FtpUtilityConfigurationLoader)), (typeof(ITimeZoneEventHandler), typeof(TimeZoneEventHandler)),
                (typeof(IAdlAccountHandler), typeof(AdlAccountHandler)), (typeof(IAccountStatusHandler), typeof(AccountStatusHandler)),
                (typeof(IVendorServicePackagesHandler), typeof(VendorServicePackagesHandler)), (typeof(IVendorValidator), typeof(VendorValidator)),
                (typeof(IVendorServicePackageAdditionalFeaturesFactory), typeof(VendorServicePackageAdditionalFeaturesFactory)),
                (typeof(IPanelSearchHandler), typeof(PanelSearchHandler)), (typeof(IHeartBeatHandler), typeof(HeartBeatHandler)),
                (typeof(IHeartBeatMessageSender), typeof(HeartBeatMessageSender)), (typeof(INotificationEventHandler), typeof(NotificationEventHandler)),
                (typeof(INotificationEventSendValidator), typeof(NotificationEventSendValidator)), (typeof(INotificationEventParameters), typeof(NotificationEventParameters)),
                (typeof(IAdlSendMessageFromPanelValidator), typeof(AdlSendMessageFromPanelValidator)), (typeof(IBralatraAccountStatusHandler), typeof(BralatraAccountStatusHandler))
            })
            {
                ioc.RegisterType(service, implementation);
            }

            // Same tuple loop as above, but with transient: true. Put a type here, not in the list
            // above, when its instances carry data for a single call.
            foreach (var (service, implementation) in new[]
            {
                (typeof(ITimerComponent), typeof(TimerComponent)), (typeof(ITimerEngineScheduler), typeof(TimerEngineScheduler)),
                (typeof(ITimerJobBaseInfo), typeof(TimerJobBaseInfo)), (typeof(ITimerJobState), typeof(TimerJobState)),
                (typeof(ITimerJobStateItem), typeof(TimerJobStateItem)), (typeof(ITimerJobStateItemWithId), typeof(TimerJobStateItemWithId)),
                (typeof(IAccount), typeof(Account)), (typeof(IAccountStatus), typeof(AccountStatus)), (typeof(IAccountStatuses), typeof(AccountStatuses)),
                (typeof(IAccountUserAlert), typeof(AccountUserAlert)), (typeof(IAccountComplianceNotification), typeof(AccountComplianceNotification)),
                (typeof(IInstallationAccount), typeof(InstallationAccount)), (typeof(IInstallationAccountWithStatus), typeof(InstallationAccountWithStatus)),
                (typeof(IActivityProcessJobCollection), typeof(ActivityProcessJobCollection)), (typeof(IActivityProcessJobItem), typeof(ActivityProcessJobItem)),
                (typeof(IPanelSearchFilter), typeof(PanelSearchFilter)), (typeof(IPanelsDetailsSearchResult), typeof(PanelsDetailsSearchResult)),
                (typeof(IPanelsDetailsSearchResultPanelData), typeof(PanelsDetailsSearchResultPanelData)),
                (typeof(IServicePackageDefaultSettings), typeof(ServicePackageDefaultSettings)),
                (typeof(IServicePackagePeriodicNotificationsSettings), typeof(ServicePackagePeriodicNotificationsSettings)),
                (typeof(IVendor), typeof(Vendor)), (typeof(IVendorNames), typeof(VendorNames)), (typeof(IVendorServicePackage), typeof(VendorServicePackage)),
                (typeof(IVendorServicePackages), typeof(VendorServicePackages)),
                (typeof(IVendorServicePackageWithAdditionalFeatures), typeof(VendorServicePackageWithAdditionalFeatures)),
                (typeof(IPanelBatchCommandJobBatchItemForMessage), typeof(PanelBatchCommandJobBatchItemForMessage)),
                (typeof(IPanelBatchCommandJobBatchItemForMessageCollection), typeof(PanelBatchCommandJobBatchItemForMessageCollection)),
                (typeof(ITimerJobMessagePayload), typeof(TimerJobMessagePayload)), (typeof(IMaintenanceJobServerMessagePayload), typeof(MaintenanceJobServerMessagePayload)),
                (typeof(IPushConfigPanelGroupsServerMessagePayload), typeof(PushConfigPanelGroupsServerMessagePayload)),
                (typeof(IPushConfigPanelStateServerMessagePayload), typeof(PushConfigPanelStateServerMessagePayload)),
                (typeof(IPushConfigFileGenerationServerMessagePayload), typeof(PushConfigFileGenerationServerMessagePayload)),
                (typeof(IAnalyzerPanelGroupsServerMessagePayload), typeof(AnalyzerPanelGroupsServerMessagePayload)),
                (typeof(IPanelGroupsServerMessagePayload), typeof(PanelGroupsServerMessagePayload)),
                (typeof(IPushNotificationPanelGroupsServerMessagePayload), typeof(PushNotificationPanelGroupsServerMessagePayload)),
                (typeof(IPushNotificationFeedbackServerMessagePayload), typeof(PushNotificationFeedbackServerMessagePayload)),
                (typeof(IFtpManagerJobServerMessagePayload), typeof(FtpManagerJobServerMessagePayload)),
                (typeof(IPanelCommandManagerServerMessagePayload), typeof(PanelCommandManagerServerMessagePayload)),
                (typeof(IAlertServerMessagePayload), typeof(AlertServerMessagePayload)), (typeof(IHeartBeatMessagePayload), typeof(HeartBeatMessagePayload))
            })
            {
                ioc.RegisterType(service, implementation, transient: true);
            }

            // Added to the IServiceCollection, not to IocManager: the generic host creates it from
            // there and calls StartAsync at startup and StopAsync at shutdown. Its collaborators
            // are resolved from IocManager inside StartAsync.
            services.AddHostedService<TimerEngineService>();
        }

        /// <summary>
        /// Starts the heartbeat election beside the host and activates the timer engine (it loads the enabled jobs from the
        /// database) once this copy becomes the active one: only one copy may publish the due jobs. A failure is logged, as
        /// the engine logs a job that fails to start. Stopping ends this copy's heartbeats, so that another copy is elected.
        /// </summary>
        private sealed class TimerEngineService : IHostedService
        {
            /// <summary>
            /// Both fields are set in StartAsync and are null until then; StopAsync guards against
            /// that with ?.
            /// </summary>
            private ITimerEngine _timerEngine;
            private IHeartBeatHandler _heartBeatHandler;
            /// <summary>
            /// 0 until the engine is activated, then 1 for good. It is an int so that
            /// Interlocked.Exchange can flip it atomically.
            /// </summary>
            private int _activated;

            public Task StartAsync(CancellationToken cancellationToken)
            {
                _timerEngine = IocManager.Instance.Resolve<ITimerEngine>();
                _heartBeatHandler = IocManager.Instance.Resolve<IHeartBeatHandler>();
                // Subscribed before Init, so a state change raised during Init already reaches
                // OnStateChanged.
                _heartBeatHandler.StateChanged += OnStateChanged;
                // Init runs synchronously inside StartAsync, so an exception here fails host
                // startup before the completed task is returned.
                _heartBeatHandler.Init(IocManager.Instance.Resolve<IHeartBeatHandlerParameters>(), IocManager.Instance.Resolve<IHeartBeatMessageSender>());
                return Task.CompletedTask;
            }

            private void OnStateChanged(object sender, HeartBeatHandlerStateChangeEventArgs e)
            {
                // Exchange returns the previous value: the first Active event sees 0 and goes on,
                // any later one sees 1 and returns, and inactive events return as well. Example:
                // Active, inactive, Active gives one ActivateTimerJobs call, and going inactive
                // does not deactivate the jobs.
                if (!e.Active || Interlocked.Exchange(ref _activated, 1) == 1)
                {
                    return;
                }

                // The exception is caught so that it doesn't escape into the code raising
                // StateChanged. _activated stays 1, so a later Active event doesn't retry the
                // activation.
                try
                {
                    _timerEngine.ActivateTimerJobs();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, nameof(ITimerEngine.ActivateTimerJobs));
                }
            }

            /// <summary>
            /// The heartbeat handler is disposed first; the engine is disposed only if its
            /// implementation is IDisposable.
            /// </summary>
            public Task StopAsync(CancellationToken cancellationToken)
            {
                _heartBeatHandler?.Dispose();
                (_timerEngine as IDisposable)?.Dispose();
                return Task.CompletedTask;
            }
        }
    }
}
