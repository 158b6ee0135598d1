/*
 * Lists 44 logical units, numbered by declaration order from 0 (UNKNOWN) to 43 (Utilities).
 */
namespace ElraRa.Infrastructure.Logging.Entites
{
    /// <summary>
    /// The logical unit a logger writes for.
    /// </summary>
    public enum ElraRaLogicalUnit
    {
        /// <summary>
        /// Logger writes the unit as a byte, so this number is what reaches log records. Inserting
        /// or reordering members changes the stored number of every member after that point.
        /// UNKNOWN is the zero default.
        /// </summary>
        UNKNOWN,
        ADLDbModel,
        AffiliatedHandler,
        Analytics,
        Backend,
        BL,
        BL_PushConfigComponents,
        BLMaintenance_PushConfigTaskReaderServiceConsumer,
        BLPushMaintenance,
        CommonServices,
        Communication,
        Communications,
        ConfigurationPoliciesDataAccess,
        Core,
        Credentials,
        DataAccess,
        Database,
        ElraRaDal,
        ElraRaDataAccess,
        ExternalParty,
        ExternalPartyCredentials,
        GlobalInfra,
        HealthCareSiteBackOffice,
        HttpServiceListener,
        Infrastructure,
        MAINT,
        Maintenance,
        Methods,
        NotificationPreferences,
        PANEL_ALERTS_HANDLER,
        PanelsDataManager,
        ReportActivityLevelExpressManagement,
        Server,
        ServiceBroker,
        ServiceBrokerStrategy,
        SmsConnection,
        SubscriberManager,
        SystemParameters,
        TCPServiceListener,
        Timer,
        TimerService,
        UserManagementDataAccess,
        Users,
        Utilities
    }
}
