/*
 * Maps each stored-procedure wrapper in the data layer to the string name it runs under. Most
 * values are passed to NHibernate's session.GetNamedQuery, so each must match the name of a named
 * query registered in the NHibernate mapping. AddUserSessionToken is the exception: it is used
 * directly as SQL command text, so it must match a database procedure name. The class holds only
 * these static strings and no logic.
 */
namespace ElraRa.DataAccess.StoredProcedures
{
    public class StoredProcedureConstants
    {
        public static string PanelProcessCheckAllJobsDone = "Panel_ProcessCheckAllJobsDone";
        public static string PanelActivityProcessCheckAllJobsDoneByProcId = "Panel_ActivityProcessCheckAllJobsDoneByProcId";
        public static string PanelActivityProcessCheckAllJobsDone = "Panel_ActivityProcessCheckAllJobsDone";
        public static string PanelGetPanelIdsGroupForActivityProcessByProcId = "Panel_GetPanelIdsGroupForActivityProcessByProcId";
        public static string VendorGetAvailableAccount = "VendorGetAvailableAccount";
        public static string UspAlertsSettingsGetAlertPreferencesForUsersInAccount = "uspAlertsSettings_GetAlertPreferencesForUsersInAccount";
        /// <summary>
        /// Used as CommandText with CommandType.StoredProcedure rather than as a named-query key,
        /// so renaming it means renaming the procedure on the server.
        /// </summary>
        public static string AddUserSessionToken = "AddUserSessionToken";
        public static string ActivityReportGetLatestActivityFromDate = "ActivityReportGetLatestActivityFromDate";
        public static string ActivityReportGetLatestActivityTillDate = "ActivityReportGetLatestActivityTillDate";
        public static string ActivityReportCheckHasCombinedAction = "ActivityReport_CheckHasCombinedAction";
        public static string ReportDeviceActivityIndexData = "Report_DeviceActivityIndexData";
        public static string ReportFamilyActivityIndexData = "Report_FamilyActivityIndexData";
        public static string PanelGetPanelIdsGroupForActivityProcess = "Panel_GetPanelIdsGroupForActivityProcess";
        public static string PanelActivityProcessFinished = "Panel_ActivityProcessFinished";
        public static string PanelGetPanelIdsGroupForJobProcess = "Panel_GetPanelIdsGroupForJobProcess";
        public static string GetMonitoring = "GetMonitoring";
        public static string ActivityReportGetActivities = "ActivityReportGetActivities";
        /// <summary>
        /// The constant name ends in Result, but it is the query name used by
        /// ActivityReportGetClusters, not a result type.
        /// </summary>
        public static string ActivityReportGetClustersResult = "ActivityReportGetClustersResult";
        public static string ActivityReportGetUnknownClusters = "ActivityReportGetUnknownClusters";
        public static string ActivityReportGetDataLostPeriods = "ActivityReportGetDataLostPeriods";
        public static string PanelSaveOnlineState = "Panel_SaveOnlineState";
        public static string SetExpiredPanelsPushConfigState = "SetExpiredPanelsPushConfigState";
        public static string RecoverPanelsExpiredPushConfigState = "RecoverPanelsExpiredPushConfigState";
        public static string UspPanelGetPanelIdsGroup = "uspPanel_GetPanelIdsGroup";
        public static string PanelGetPanelNotifiedState = "Panel_GetPanelNotifiedState";
        public static string GetStepCountByTimeRanges = "GetStepCountByTimeRanges";
        // CAREGIVER
        public static string CaregiverGetCaregiverIdsGroupForJobProcess = "Caregiver_GetCaregiverIdsGroupForJobProcess";
        public static string GetCommunicationListByType = "GetCommunicationListByType";
        public static string UspExpressGetLastLocation = "uspExpress_GetLastLocation";
    }
}
