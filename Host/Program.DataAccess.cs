/*
 * Registers the data-access layer in IocManager.Instance from two tables of service and
 * implementation types. Every pair in the first table is registered as one shared instance, and
 * every pair in the second as transient, a new object on each resolve. After the two loops come
 * the named registrations: one ADL rule-limit class, and three batch-file data classes keyed by
 * their stored command type, beside the unnamed batch-file data. To add a data-access class or a
 * fill-in object, add a pair to the matching table; the loops pick it up without other changes.
 */
using ElraRa.DataAccess;
using ElraRa.DataAccess.ADL;
using ElraRa.DataAccess.ADLApiDA;
using ElraRa.DataAccess.ADLExpressDA;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.DataAccess.ADLReportDA;
using ElraRa.DataAccess.BatchFileManagement;
using ElraRa.DataAccess.Caching;
using ElraRa.DataAccess.EventUploader;
using ElraRa.DataAccess.Infra;
using ElraRa.DataAccess.Logging;
using ElraRa.DataAccess.Maintenance;
using ElraRa.DataAccess.QueueMonitoring;
using ElraRa.DataAccess.StepCountReport;
using ElraRa.DataAccess.TimeZone;
using ElraRa.DataAccess.TimerJobDA;
using ElraRa.DataAccess.User;
using ElraRa.Infrastructure.Backoffice;
using ElraRa.Infrastructure.Caching;
using ElraRa.Infrastructure.Communication.EventUploader;
using ElraRa.Infrastructure.Devices;
using ElraRa.Infrastructure.Entites.BatchFiles;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Account;
using ElraRa.Infrastructure.Interfaces.Alerts;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.DataAccess;
using ElraRa.Infrastructure.Interfaces.EventUploader;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.KafkaEvents;
using ElraRa.Infrastructure.Interfaces.Maintenance;
using ElraRa.Infrastructure.Interfaces.Monitoring;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.Interfaces.Notification.Push;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;
using ElraRa.Infrastructure.Interfaces.Policies;
using ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;
using ElraRa.Infrastructure.Interfaces.QueueMonitoring;
using ElraRa.Infrastructure.Interfaces.Reports;
using ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;
using ElraRa.Infrastructure.Interfaces.Resources;
using ElraRa.Infrastructure.Interfaces.ServerCommands;
using ElraRa.Infrastructure.Interfaces.ServerEvent;
using ElraRa.Infrastructure.Interfaces.ServiceBroker;
using ElraRa.Infrastructure.Interfaces.Settings.Adl;
using ElraRa.Infrastructure.Interfaces.TempToken;
using ElraRa.Infrastructure.Interfaces.TimeZone;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.Logging.DataAccess;
using ElraRa.Infrastructure.Panels;
using ElraRa.Infrastructure.Reports;
using ElraRa.Infrastructure.ServiceBroker.Dto;
using ElraRa.Infrastructure.ServicePackages;
using ElraRa.Infrastructure.Settings;
using ElraRa.Infrastructure.States;
using ElraRa.Infrastructure.SystemParameters;
using ElraRa.Infrastructure.Users;

namespace BackEndHost
{
    public static partial class Program
    {
        /// <summary>
        /// 009: every data-access class under the interface its callers resolve (one shared instance each), and the
        /// objects 009 resolves to fill (a new one on every resolve).
        /// </summary>
        private static void RegisterDataAccess()
        {
            // Each pair is the interface callers resolve and the class that answers it. Because
            // these are plain Type values, the compiler does not check that the class implements
            // the interface, unlike a generic registration call. IDateTimeProviderDataAccess and
            // IDateTimeProvider are separate entries with separate classes, as are
            // IPanelsDataManagerAdl and IPanelsDataManager. The clock service IDateTimeProvider,
            // answered by DateTimeService, is registered here as a shared instance too.
            var services = new (Type Service, Type Implementation)[]
            {
                (typeof(IAccountsDataAccess), typeof(AccountsDataAccess)),
                (typeof(IAdlAssociateUserToAccountValidator), typeof(AdlAssociateUserToAccountValidator)),
                (typeof(IAdlProDayStoryReportDataAccess), typeof(AdlProDayStoryReportDataAccess)),
                (typeof(IAdlRulesDataAccess), typeof(AdlRulesDataAccess)),
                (typeof(IADLUserDataAccess), typeof(AdlUserDataAccess)),
                (typeof(IAffiliatedConfigurationDataAccess), typeof(AffiliatedConfigurationDataAccess)),
                (typeof(IAlertFilterConfigDataAccess), typeof(AlertFilterConfigDataAccess)),
                (typeof(IAlertHadlerDataManagerAdl), typeof(AlertHandlerDataAccess)),
                (typeof(IAlertHandlerDiscardedAlertsDal), typeof(AlertHandlerDiscardedAlertsDal)),
                (typeof(IAlertPreferencesDefaultsDal), typeof(AlertPreferencesDefaultsDal)),
                (typeof(IAlertsDal), typeof(AlertsDal)),
                (typeof(IBackofficeDataManager), typeof(BackOfficeDataAccess)),
                (typeof(IBatchFileManager), typeof(BatchFileManager)),
                (typeof(IConfigurationPoliciesDataAccess), typeof(ConfigurationPoliciesDataAccess)),
                (typeof(IDateTimeProviderDataAccess), typeof(DateTimeProviderDataAccess)),
                (typeof(IEndPointPersistor), typeof(DbEndPointPersistor)),
                (typeof(IDevicesDataManager), typeof(DevicesDataAccess)),
                (typeof(IDevicesDataManagerAdl), typeof(DevicesDataManagerAdl)),
                (typeof(IEupDataAccess), typeof(EupDataAccess)),
                (typeof(IEventCloseReasonFeedback), typeof(EventCloseFeedback)),
                (typeof(IPanelCacheDataAccess), typeof(HcPanelCacheDataAccess)),
                (typeof(IExternalSystemEventsDataAccess), typeof(KafkaEventsDataAccess)),
                (typeof(ILoggingDataAccess), typeof(LoggingDataAccess)),
                (typeof(IMaintenanceManager), typeof(MaintenanceManager)),
                (typeof(IMonitoringDataAccess), typeof(MonitoringDataAccess)),
                (typeof(INonimmediateCommandsDataAccess), typeof(NonimmediateCommandsDataAccess)),
                (typeof(INotificationPreferencesDal), typeof(NotificationPreferencesDal)),
                (typeof(INotificationsDataAccess), typeof(NotificationsDataAccess)),
                (typeof(IPanelCommandsConfigurationDataAccess), typeof(PanelCommandsConfigurationDataAccess)),
                (typeof(IPanelConfigSetDataAccess), typeof(PanelConfigSetDataAccess)),
                (typeof(IPanelsDataManagerAdl), typeof(PanelsDataManagerAdl)),
                (typeof(IPanelsDataManager), typeof(PanelsDatabaseObject)),
                (typeof(IPanelEndPointDataAccess), typeof(PanelsEndPointDataAccess)),
                (typeof(IPanelsPoSADataManagerAdl), typeof(PanelsPoSADataManagerAdl)),
                (typeof(IPhoneNumberRegistrationDataAccess), typeof(PhoneNumberRegistrationDataAccess)),
                (typeof(IPushNotificationDataAccess), typeof(PushNotificationDataAccess)),
                (typeof(IQueueMonitorDataAccess), typeof(QueueMonitorDataAccess)),
                (typeof(IReportActivityLevelExpressAdl), typeof(ReportActivityLevelExpressAdl)),
                (typeof(IReportDayStoryAdl), typeof(ReportDayStoryAdl)),
                (typeof(IResidentHourlyEpaComplianceRecordsDataAccess), typeof(ResidentHourlyEpaComplianceRecordsDataAccess)),
                (typeof(IResidentHourlyStepRecordDataAccess), typeof(ResidentHourlyStepRecordDataAccess)),
                (typeof(IResourceLocalizedDataAccess), typeof(ResourceLocalizedDataAccess)),
                (typeof(IServerCommandsDataAccess), typeof(ServerCommandsDataAccess)),
                (typeof(IServerEventsDataAccess), typeof(ServerEventsDataAccess)),
                (typeof(IServiceBrokerDataAccess), typeof(ServiceBrokerDataAccess)),
                (typeof(IServicePackageDataAccess), typeof(ServicePackageDataAccess)),
                (typeof(ISettingsDataManager), typeof(SettingsDataAccess)),
                (typeof(IStatesDataManager), typeof(StateDataAccess)),
                (typeof(ISystemParametersDataManager), typeof(SystemParametersDataAccess)),
                (typeof(ITimeZoneServiceDataAccess), typeof(TimeZoneServiceDataAccess)),
                (typeof(ITimerJobDataAccess), typeof(TimerJobDataAccess)),
                (typeof(IUserManagementDataAccess), typeof(UserManagementDataAccess)),
                (typeof(IUserStorageDataManager), typeof(UserStorageDataAccess)),
                (typeof(IVendorsDal), typeof(VendorsDal)),
                (typeof(IDateTimeProvider), typeof(DateTimeService))
            };
            // These are fill-in objects: step-count report pieces, maintenance task data,
            // batch-command items, and broker connection, exchange and queue configurations, each
            // registered as transient so every resolve gives an empty object of its own. Device
            // and StepCountReport are written with their full namespace, so the names bind to the
            // step-count report classes.
            var objects = new (Type Service, Type Implementation)[]
            {
                (typeof(IDevice), typeof(ElraRa.DataAccess.StepCountReport.Device)),
                (typeof(IDeviceStepCountInformation), typeof(DeviceStepCountInformation)),
                (typeof(IMaintenanceTasksData), typeof(MaintenanceTasksData)),
                (typeof(IStepCountInformation), typeof(StepCountInformation)),
                (typeof(IStepCountReport), typeof(ElraRa.DataAccess.StepCountReport.StepCountReport)),
                (typeof(IStepCountReportData), typeof(StepCountReportData)),
                (typeof(IUserItemsFilter), typeof(UserItemsFilter)),
                (typeof(IBasePanelBatchSearchResult), typeof(BasePanelBatchSearchResult)),
                (typeof(IBatchCommandPanelData), typeof(BatchCommandPanelData)),
                (typeof(IBatchPanelsCollection), typeof(BatchPanelsCollection)),
                (typeof(IConnectionFactoryConfiguration), typeof(ConnectionFactoryConfiguration)),
                (typeof(IExchangeDlxConfiguration), typeof(ExchangeDlxConfiguration)),
                (typeof(IExchangePubConfiguration), typeof(ExchangePubConfiguration)),
                (typeof(IExchangeSubConfiguration), typeof(ExchangeSubConfiguration)),
                (typeof(IQueueConfiguration), typeof(QueueConfiguration)),
                (typeof(IOutOfHomeRecord), typeof(PanelOutOfHomeRecord)),
                (typeof(IPanelBatchCommandJobBatchItem), typeof(PanelBatchCommandJobBatchItem)),
                (typeof(IPanelBatchCommandJobBatchesCollection), typeof(PanelBatchCommandJobBatchesCollection))
            };
            // Both loops deconstruct each tuple into service and implementation. The only
            // difference between them is transient: true on the second, which decides between a
            // shared instance and a new one per resolve.
            foreach (var (service, implementation) in services)
            {
                // This is an unnamed registration, so it is the class that a plain resolve of the
                // service gets.
                IocManager.Instance.RegisterType(service, implementation);
            }
            foreach (var (service, implementation) in objects)
            {
                IocManager.Instance.RegisterType(service, implementation, transient: true);
            }
            // The rule-limit class is registered under IAdlRulesLimitBase with the name
            // nameof(IAdlRulesLimitSpeciifcRuleQuantity), which is the plain string
            // "IAdlRulesLimitSpeciifcRuleQuantity", so resolving the base interface by that name
            // gets this transient class.
            IocManager.Instance.RegisterType(typeof(IAdlRulesLimitBase), typeof(AdlRulesLimitSpeciifcRuleQuantity), nameof(IAdlRulesLimitSpeciifcRuleQuantity), transient: true);
            // Batch file data: unnamed for a new batch, by its stored command type for a loaded one.
            IocManager.Instance.RegisterType(typeof(IBasePanelBatchFileData), typeof(BasePanelBatchFileData), transient: true);
            // Each name is ToDbString of a PanelBatchFileCommandTypeEnum member, the same string
            // form as a stored command type, so resolving IBasePanelBatchFileData by a loaded
            // batch's stored type picks the matching subclass.
            IocManager.Instance.RegisterType(typeof(IBasePanelBatchFileData), typeof(PanelBatchFileDataRsu), PanelBatchFileCommandTypeEnum.Rsu.ToDbString(), transient: true);
            IocManager.Instance.RegisterType(typeof(IBasePanelBatchFileData), typeof(PanelBatchFileDataCommand), PanelBatchFileCommandTypeEnum.Command.ToDbString(), transient: true);
            // Command and ConfigurationFile follow the same rule, and every one of these
            // registrations is transient, so each loaded batch gets its own data object.
            IocManager.Instance.RegisterType(typeof(IBasePanelBatchFileData), typeof(PanelBatchFileDataConfigurationFile), PanelBatchFileCommandTypeEnum.ConfigurationFile.ToDbString(), transient: true);
        }
    }
}
