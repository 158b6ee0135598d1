/*
 * Gives the rest of the program Entity Framework Core access to one relational database through
 * 219 DbSet properties, each standing for one entity type. LINQ written against a set is
 * translated to SQL and runs when the query is enumerated. A caller builds an instance with
 * options supplied from outside or with none, reads and edits entities through the sets, and
 * commits every tracked change with SaveChanges. The only state lives per instance, in the change
 * tracker that holds loaded and added entities. One instance should therefore serve one unit of
 * work and not be shared across threads, since EF Core does not support concurrent operations on a
 * single context.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using Microsoft.EntityFrameworkCore;
    
    public partial class HC_DBEntities : DbContext
    {
        /// <summary>
        /// Passes no options to DbContext, so the provider and connection must come from an
        /// OnConfiguring override on this type. If nothing configures a provider, this constructor
        /// still succeeds, but the first query or SaveChanges throws InvalidOperationException. A
        /// public parameterless constructor also lets code create the context directly with new
        /// HC_DBEntities().
        /// </summary>
        public HC_DBEntities()
        {
        }
    
        /// <summary>
        /// Hands externally built options to the base class. This is the path used when the context
        /// is registered with AddDbContext&lt;HC_DBEntities&gt; and resolved from dependency
        /// injection. Because the options type is generic over this class, options built for
        /// another DbContext type do not fit here, and the mismatch is caught at compile time. The
        /// options carry the provider and connection settings, and this constructor adds nothing to
        /// them.
        /// </summary>
        public HC_DBEntities(DbContextOptions<HC_DBEntities> options)
            : base(options)
        {
        }
    
        /// <summary>
        /// Each DbSet property has a public getter and setter. That lets the DbContext base
        /// constructor find it by reflection, assign it a set instance and include its entity type
        /// in the model; a getter-only auto-property would be left null. By convention a set's
        /// table name comes from its property name unless the model says otherwise, so renaming a
        /// property here can change the table EF Core targets. Being virtual, each property can be
        /// overridden in a derived class, for example to supply in-memory sets in tests.
        /// </summary>
        public virtual DbSet<AccountEventStates> AccountEventStates { get; set; }
        public virtual DbSet<AccountHistory> AccountHistory { get; set; }
        /// <summary>
        /// AccountStates and AccountStatesHistory are distinct entity types with distinct sets, so
        /// a query on one never returns rows of the other. Nothing in this class copies rows from
        /// one to the other when either is saved.
        /// </summary>
        public virtual DbSet<AccountStates> AccountStates { get; set; }
        public virtual DbSet<AccountStatesHistory> AccountStatesHistory { get; set; }
        public virtual DbSet<AccountStatusTypes> AccountStatusTypes { get; set; }
        public virtual DbSet<AccountUsers> AccountUsers { get; set; }
        /// <summary>
        /// Queries are tracked by default. Every entity materialized from Accounts or any other set
        /// stays in this instance's change tracker until the context is disposed, so a long-lived
        /// instance that reads many rows keeps growing. Adding AsNoTracking to a read-only query
        /// avoids that, but changes made to the entities it returns are not saved.
        /// </summary>
        public virtual DbSet<Accounts> Accounts { get; set; }
        public virtual DbSet<ActionGroups> ActionGroups { get; set; }
        /// <summary>
        /// ActionTbl and Actions are separate types behind separate sets. Because every set shares
        /// the same DbSet&lt;T&gt; API, using the wrong one still compiles; only the entity type
        /// tells them apart.
        /// </summary>
        public virtual DbSet<ActionTbl> ActionTbl { get; set; }
        public virtual DbSet<Actions> Actions { get; set; }
        public virtual DbSet<ActionsInActionGroups> ActionsInActionGroups { get; set; }
        public virtual DbSet<ActivityProcessJobs> ActivityProcessJobs { get; set; }
        public virtual DbSet<ActvtAlrtStsTbl> ActvtAlrtStsTbl { get; set; }
        public virtual DbSet<ActvtDevTbl> ActvtDevTbl { get; set; }
        public virtual DbSet<ActvtGroupTbl> ActvtGroupTbl { get; set; }
        public virtual DbSet<ActvtLogicTbl> ActvtLogicTbl { get; set; }
        public virtual DbSet<ActvtLogicThresholdTbl> ActvtLogicThresholdTbl { get; set; }
        public virtual DbSet<ActvtProcLogTbl> ActvtProcLogTbl { get; set; }
        public virtual DbSet<ActvtProcTbl> ActvtProcTbl { get; set; }
        public virtual DbSet<ActvtRtProcQueueTbl> ActvtRtProcQueueTbl { get; set; }
        public virtual DbSet<ActvtSceDataTableOverRide> ActvtSceDataTableOverRide { get; set; }
        public virtual DbSet<ActvtSceDataTbl> ActvtSceDataTbl { get; set; }
        public virtual DbSet<ActvtScenarioTableOverRide> ActvtScenarioTableOverRide { get; set; }
        public virtual DbSet<ActvtScenarioTbl> ActvtScenarioTbl { get; set; }
        public virtual DbSet<ActvtSegmentTbl> ActvtSegmentTbl { get; set; }
        public virtual DbSet<ActvtSigTbl> ActvtSigTbl { get; set; }
        public virtual DbSet<ActvtSubSetTbl> ActvtSubSetTbl { get; set; }
        public virtual DbSet<ActvtTbl> ActvtTbl { get; set; }
        /// <summary>
        /// The underscore stays in the property name, so under the naming convention the table name
        /// keeps it as well. This set is separate from ActvtTbl, and queries on either one return
        /// only that set's own rows.
        /// </summary>
        public virtual DbSet<ActvtTbl_archive> ActvtTbl_archive { get; set; }
        public virtual DbSet<ActvtUsrPrsnceTbl> ActvtUsrPrsnceTbl { get; set; }
        public virtual DbSet<AlertAttributes> AlertAttributes { get; set; }
        public virtual DbSet<AlertCloseReason> AlertCloseReason { get; set; }
        public virtual DbSet<AlertCnfigTypeTbl> AlertCnfigTypeTbl { get; set; }
        public virtual DbSet<AlertFilterConfiguration> AlertFilterConfiguration { get; set; }
        public virtual DbSet<AlertHandlerDiscardedAlerts> AlertHandlerDiscardedAlerts { get; set; }
        public virtual DbSet<AlertPreferencesDefaults> AlertPreferencesDefaults { get; set; }
        public virtual DbSet<AlertTypeTbl> AlertTypeTbl { get; set; }
        public virtual DbSet<AlrtHndlrTbl> AlrtHndlrTbl { get; set; }
        public virtual DbSet<AnalysisTypeTbl> AnalysisTypeTbl { get; set; }
        public virtual DbSet<AppTbl> AppTbl { get; set; }
        public virtual DbSet<Applications> Applications { get; set; }
        public virtual DbSet<AuthorizationTbl> AuthorizationTbl { get; set; }
        public virtual DbSet<BatchCommandActivityProcessJob> BatchCommandActivityProcessJob { get; set; }
        public virtual DbSet<BatchCommandActivityProcessJobPanels> BatchCommandActivityProcessJobPanels { get; set; }
        public virtual DbSet<BatchCommandAttributes> BatchCommandAttributes { get; set; }
        public virtual DbSet<BatchCommandPanels> BatchCommandPanels { get; set; }
        public virtual DbSet<BatchCommandPanelsHistory> BatchCommandPanelsHistory { get; set; }
        public virtual DbSet<BatchCommandReferences> BatchCommandReferences { get; set; }
        public virtual DbSet<BatchCommandReferencesHistory> BatchCommandReferencesHistory { get; set; }
        public virtual DbSet<BatchFileContents> BatchFileContents { get; set; }
        public virtual DbSet<BatchFileContentsHistory> BatchFileContentsHistory { get; set; }
        public virtual DbSet<BedSensorActivities> BedSensorActivities { get; set; }
        public virtual DbSet<BedSensorRecords> BedSensorRecords { get; set; }
        public virtual DbSet<BrokerQueueValues> BrokerQueueValues { get; set; }
        /// <summary>
        /// Find on a set such as CD_Country looks up an entity by primary key. If an entity with
        /// that key is already tracked, it returns that instance without a database round trip;
        /// otherwise it queries, and it returns null when no row matches.
        /// </summary>
        public virtual DbSet<CD_Country> CD_Country { get; set; }
        public virtual DbSet<CD_Language> CD_Language { get; set; }
        public virtual DbSet<CD_TimeZone> CD_TimeZone { get; set; }
        public virtual DbSet<CD_TimeZone_Translations> CD_TimeZone_Translations { get; set; }
        public virtual DbSet<ClusterTbl> ClusterTbl { get; set; }
        public virtual DbSet<CmdEvntLnkTbl> CmdEvntLnkTbl { get; set; }
        public virtual DbSet<CmsUserTbl> CmsUserTbl { get; set; }
        public virtual DbSet<Commands> Commands { get; set; }
        public virtual DbSet<CommunicationChannelTypes> CommunicationChannelTypes { get; set; }
        public virtual DbSet<ConfigurationEntityTree> ConfigurationEntityTree { get; set; }
        public virtual DbSet<ConfigurationEntityTypes> ConfigurationEntityTypes { get; set; }
        public virtual DbSet<ConfigurationGroupParameters> ConfigurationGroupParameters { get; set; }
        public virtual DbSet<ConfigurationGroups> ConfigurationGroups { get; set; }
        public virtual DbSet<ConfigurationParameterTypes> ConfigurationParameterTypes { get; set; }
        public virtual DbSet<ControlPanelServicePackages> ControlPanelServicePackages { get; set; }
        public virtual DbSet<CpStatusLog> CpStatusLog { get; set; }
        public virtual DbSet<CpTbl> CpTbl { get; set; }
        public virtual DbSet<CpUsrTbl> CpUsrTbl { get; set; }
        /// <summary>
        /// Add on a set such as Customers only marks the entity Added in memory; nothing reaches
        /// the database until SaveChanges. By default SaveChanges wraps all pending inserts,
        /// updates and deletes across every set in one transaction, so a failure partway rolls back
        /// the whole batch.
        /// </summary>
        public virtual DbSet<Customers> Customers { get; set; }
        public virtual DbSet<DailyPatternTbl> DailyPatternTbl { get; set; }
        public virtual DbSet<DataLostPeriods> DataLostPeriods { get; set; }
        public virtual DbSet<DefaultActvtLogicThresholdTable> DefaultActvtLogicThresholdTable { get; set; }
        public virtual DbSet<DefaultInstallationTable> DefaultInstallationTable { get; set; }
        public virtual DbSet<DefaultNotificationPreferences> DefaultNotificationPreferences { get; set; }
        public virtual DbSet<DefultActvtSceDataTable> DefultActvtSceDataTable { get; set; }
        public virtual DbSet<DefultActvtScenarioTable> DefultActvtScenarioTable { get; set; }
        public virtual DbSet<DeviceAssociation> DeviceAssociation { get; set; }
        public virtual DbSet<DeviceAttributes> DeviceAttributes { get; set; }
        public virtual DbSet<DeviceHistory> DeviceHistory { get; set; }
        public virtual DbSet<DeviceStates> DeviceStates { get; set; }
        public virtual DbSet<DeviceStatusLog> DeviceStatusLog { get; set; }
        public virtual DbSet<DevicesStatusInformation> DevicesStatusInformation { get; set; }
        public virtual DbSet<DlyFncTbl> DlyFncTbl { get; set; }
        public virtual DbSet<DvPriodTbl> DvPriodTbl { get; set; }
        public virtual DbSet<ECHPGetGroups> ECHPGetGroups { get; set; }
        public virtual DbSet<EmfitDataTbl> EmfitDataTbl { get; set; }
        public virtual DbSet<EulaHistory> EulaHistory { get; set; }
        public virtual DbSet<EulaHistoryAdditionalData> EulaHistoryAdditionalData { get; set; }
        public virtual DbSet<EupVendorsSubscribers> EupVendorsSubscribers { get; set; }
        public virtual DbSet<EventGroups> EventGroups { get; set; }
        public virtual DbSet<EventGroupsToEvents> EventGroupsToEvents { get; set; }
        public virtual DbSet<EventTypes> EventTypes { get; set; }
        public virtual DbSet<ExtUsrDataTbl> ExtUsrDataTbl { get; set; }
        public virtual DbSet<ExternalSystemEventFilterStateModes> ExternalSystemEventFilterStateModes { get; set; }
        public virtual DbSet<FieldTypeTbl> FieldTypeTbl { get; set; }
        public virtual DbSet<Filters> Filters { get; set; }
        public virtual DbSet<FlowTbl> FlowTbl { get; set; }
        public virtual DbSet<Formatters> Formatters { get; set; }
        public virtual DbSet<FreeTxtMsgTbl> FreeTxtMsgTbl { get; set; }
        public virtual DbSet<FunctionTbl> FunctionTbl { get; set; }
        public virtual DbSet<GroupNameTable> GroupNameTable { get; set; }
        public virtual DbSet<GrpAnalysisTbl> GrpAnalysisTbl { get; set; }
        public virtual DbSet<HistogramTbl> HistogramTbl { get; set; }
        public virtual DbSet<SoldetroAlertValsTbl> SoldetroAlertValsTbl { get; set; }
        public virtual DbSet<SoldetroAlertsTbl> SoldetroAlertsTbl { get; set; }
        public virtual DbSet<SoldetroDeviceTbl> SoldetroDeviceTbl { get; set; }
        public virtual DbSet<SoldetroUsrsTbl> SoldetroUsrsTbl { get; set; }
        public virtual DbSet<IndicatorTbl> IndicatorTbl { get; set; }
        public virtual DbSet<InstallationTbl> InstallationTbl { get; set; }
        public virtual DbSet<InstallerVisitsReasonsTbl> InstallerVisitsReasonsTbl { get; set; }
        public virtual DbSet<InstallerVisitsResultsTbl> InstallerVisitsResultsTbl { get; set; }
        public virtual DbSet<InstallerVisitsTbl> InstallerVisitsTbl { get; set; }
        /// <summary>
        /// LOG_Events and LogEvents differ only in case and underscore, yet they are different
        /// types with their own sets. Rows written through one are not visible through the other.
        /// </summary>
        public virtual DbSet<LOG_Events> LOG_Events { get; set; }
        public virtual DbSet<LanguageTable> LanguageTable { get; set; }
        public virtual DbSet<ListRecordsTbl> ListRecordsTbl { get; set; }
        public virtual DbSet<LogEvents> LogEvents { get; set; }
        public virtual DbSet<LogFilesErrors> LogFilesErrors { get; set; }
        public virtual DbSet<MaintenanceTasks> MaintenanceTasks { get; set; }
        public virtual DbSet<MaintenanceTasksHistory> MaintenanceTasksHistory { get; set; }
        public virtual DbSet<Memberships> Memberships { get; set; }
        public virtual DbSet<MenuTbl> MenuTbl { get; set; }
        public virtual DbSet<MenuUsrFnctnsTbl> MenuUsrFnctnsTbl { get; set; }
        public virtual DbSet<MobileApplicationDevices> MobileApplicationDevices { get; set; }
        public virtual DbSet<MobileApplicationNotificationState> MobileApplicationNotificationState { get; set; }
        public virtual DbSet<MobileApplications> MobileApplications { get; set; }
        public virtual DbSet<MobileApplicationsPushInfo> MobileApplicationsPushInfo { get; set; }
        public virtual DbSet<OutOfHomeConfigTable> OutOfHomeConfigTable { get; set; }
        public virtual DbSet<OutOfHomeRecords> OutOfHomeRecords { get; set; }
        public virtual DbSet<PanelAttributes> PanelAttributes { get; set; }
        public virtual DbSet<PanelCommandArgumentListValues> PanelCommandArgumentListValues { get; set; }
        public virtual DbSet<PanelCommandArguments> PanelCommandArguments { get; set; }
        public virtual DbSet<PanelCommandTypePanelTypes> PanelCommandTypePanelTypes { get; set; }
        public virtual DbSet<PanelCommandTypes> PanelCommandTypes { get; set; }
        public virtual DbSet<PanelConfigSet> PanelConfigSet { get; set; }
        public virtual DbSet<PanelConfigurations> PanelConfigurations { get; set; }
        public virtual DbSet<PanelDeviceNotificationState> PanelDeviceNotificationState { get; set; }
        public virtual DbSet<PanelFileHistory> PanelFileHistory { get; set; }
        public virtual DbSet<PanelInformationPanelTypeVersionRanges> PanelInformationPanelTypeVersionRanges { get; set; }
        public virtual DbSet<PanelInformationPanelVersions> PanelInformationPanelVersions { get; set; }
        public virtual DbSet<PanelInformationServicePackages> PanelInformationServicePackages { get; set; }
        public virtual DbSet<PanelInformationValidationSchemas> PanelInformationValidationSchemas { get; set; }
        public virtual DbSet<PanelInstallState> PanelInstallState { get; set; }
        public virtual DbSet<PanelLatestActivityDetails> PanelLatestActivityDetails { get; set; }
        public virtual DbSet<PanelMessages> PanelMessages { get; set; }
        public virtual DbSet<PanelOnlineState> PanelOnlineState { get; set; }
        public virtual DbSet<PanelSuspendList> PanelSuspendList { get; set; }
        public virtual DbSet<PanelTimeZoneHistory> PanelTimeZoneHistory { get; set; }
        public virtual DbSet<PanelTypeVersionRanges> PanelTypeVersionRanges { get; set; }
        /// <summary>
        /// Remove on a set such as Panel_Info marks only the given entity as Deleted. Whether
        /// dependent rows are deleted with it depends on the relationships configured in the model,
        /// not on the set, and the delete happens only at SaveChanges.
        /// </summary>
        public virtual DbSet<Panel_Info> Panel_Info { get; set; }
        public virtual DbSet<Panel_Version> Panel_Version { get; set; }
        public virtual DbSet<PanelsEndPoint> PanelsEndPoint { get; set; }
        public virtual DbSet<PeriodTbl> PeriodTbl { get; set; }
        public virtual DbSet<PoSARecords> PoSARecords { get; set; }
        public virtual DbSet<PredefinedText> PredefinedText { get; set; }
        public virtual DbSet<ProcFilesTbl> ProcFilesTbl { get; set; }
        public virtual DbSet<Profiles> Profiles { get; set; }
        public virtual DbSet<PushConfigStateTable> PushConfigStateTable { get; set; }
        public virtual DbSet<PushConfigTaskHistory> PushConfigTaskHistory { get; set; }
        public virtual DbSet<PushConfigUpdatePanelTaskTable> PushConfigUpdatePanelTaskTable { get; set; }
        public virtual DbSet<PushNotificationFeedback> PushNotificationFeedback { get; set; }
        /// <summary>
        /// Enumerating a set without a filter, for example a foreach over RawActivities, loads
        /// every row of its table into memory and into the tracker. Where, Take and projections run
        /// in SQL only while the expression stays IQueryable. Calling ToList or AsEnumerable
        /// earlier moves the remaining operators to the client, after all rows have been fetched.
        /// </summary>
        public virtual DbSet<RawActivities> RawActivities { get; set; }
        public virtual DbSet<RecordGroupTbl> RecordGroupTbl { get; set; }
        public virtual DbSet<RecordTypeTbl> RecordTypeTbl { get; set; }
        public virtual DbSet<RegistrationByPhoneNumbers> RegistrationByPhoneNumbers { get; set; }
        public virtual DbSet<ReportRulesTbl> ReportRulesTbl { get; set; }
        public virtual DbSet<ResidentEpaComplianceRecords> ResidentEpaComplianceRecords { get; set; }
        public virtual DbSet<ResidentHourlyStepRecords> ResidentHourlyStepRecords { get; set; }
        public virtual DbSet<ResourceLocalizedValues> ResourceLocalizedValues { get; set; }
        public virtual DbSet<RoleActionGroupIrregularActions> RoleActionGroupIrregularActions { get; set; }
        public virtual DbSet<RoleActionGroups> RoleActionGroups { get; set; }
        public virtual DbSet<Roles> Roles { get; set; }
        public virtual DbSet<RtConfigTbl> RtConfigTbl { get; set; }
        public virtual DbSet<RtConfigTypeTbl> RtConfigTypeTbl { get; set; }
        public virtual DbSet<RuleAccountPeriods> RuleAccountPeriods { get; set; }
        public virtual DbSet<RuleAccountPeriodsDefaults> RuleAccountPeriodsDefaults { get; set; }
        public virtual DbSet<RuleAccountRules> RuleAccountRules { get; set; }
        public virtual DbSet<RuleAccountRulesDefaults> RuleAccountRulesDefaults { get; set; }
        public virtual DbSet<RulePeriodTbl> RulePeriodTbl { get; set; }
        public virtual DbSet<RuleTbl> RuleTbl { get; set; }
        public virtual DbSet<ScheduledJobsStatus> ScheduledJobsStatus { get; set; }
        public virtual DbSet<ScheduledJobsStatusHistory> ScheduledJobsStatusHistory { get; set; }
        public virtual DbSet<ScheduledTaskTable> ScheduledTaskTable { get; set; }
        public virtual DbSet<SecurityLevelTbl> SecurityLevelTbl { get; set; }
        public virtual DbSet<ServiceBrokerConfiguration> ServiceBrokerConfiguration { get; set; }
        public virtual DbSet<ServicePackageDefaults> ServicePackageDefaults { get; set; }
        public virtual DbSet<ServicePackageHardwares> ServicePackageHardwares { get; set; }
        public virtual DbSet<ServicePackageSettings> ServicePackageSettings { get; set; }
        public virtual DbSet<ServicePackageSettingsGroupTypes> ServicePackageSettingsGroupTypes { get; set; }
        public virtual DbSet<ServicePackageSettingsTypes> ServicePackageSettingsTypes { get; set; }
        public virtual DbSet<ServicePackages> ServicePackages { get; set; }
        public virtual DbSet<ServiceTypes> ServiceTypes { get; set; }
        public virtual DbSet<ShareInfTbl> ShareInfTbl { get; set; }
        public virtual DbSet<ShrUsrCmdTbl> ShrUsrCmdTbl { get; set; }
        public virtual DbSet<StdPtrnGrpTbl> StdPtrnGrpTbl { get; set; }
        public virtual DbSet<StdPtrnGrpTypeTbl> StdPtrnGrpTypeTbl { get; set; }
        public virtual DbSet<StdPtrnTbl> StdPtrnTbl { get; set; }
        public virtual DbSet<SubscriberFilters> SubscriberFilters { get; set; }
        public virtual DbSet<Subscribers> Subscribers { get; set; }
        public virtual DbSet<SysFaultOverrideTbl> SysFaultOverrideTbl { get; set; }
        public virtual DbSet<SysStateTbl> SysStateTbl { get; set; }
        public virtual DbSet<SysUpdtTbl> SysUpdtTbl { get; set; }
        public virtual DbSet<SystemParameters> SystemParameters { get; set; }
        public virtual DbSet<Transmitters> Transmitters { get; set; }
        public virtual DbSet<TrendDebugTbl> TrendDebugTbl { get; set; }
        public virtual DbSet<TrndAnlsTbl> TrndAnlsTbl { get; set; }
        public virtual DbSet<User> User { get; set; }
        public virtual DbSet<UserLocationTbl> UserLocationTbl { get; set; }
        public virtual DbSet<UserLoginsFailed> UserLoginsFailed { get; set; }
        public virtual DbSet<UserLoginsSuccess> UserLoginsSuccess { get; set; }
        public virtual DbSet<UserNotificationPreferences> UserNotificationPreferences { get; set; }
        public virtual DbSet<UserNotifications> UserNotifications { get; set; }
        public virtual DbSet<UserPasswordHistory> UserPasswordHistory { get; set; }
        public virtual DbSet<UserRoleVendorGroups> UserRoleVendorGroups { get; set; }
        public virtual DbSet<UserRoles> UserRoles { get; set; }
        /// <summary>
        /// Every set belongs to this context instance and holds no state of its own. Disposing the
        /// context ends tracking for all sets at once and releases its connection, and querying a
        /// set taken from a disposed instance throws ObjectDisposedException.
        /// </summary>
        public virtual DbSet<UserSessionToken> UserSessionToken { get; set; }
    }
}
