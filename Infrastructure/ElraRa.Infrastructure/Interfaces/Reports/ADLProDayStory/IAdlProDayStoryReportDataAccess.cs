/*
 * Loads what the day-story report reads for one panel. This covers panel lookup by patient, the
 * latest activity on either side of a date, per-device settings, and combined bathroom and
 * restroom rooms. It also loads the activities, clusters, unknown periods, data-lost rows and
 * out-of-home stays within a report window.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

public interface IAdlProDayStoryReportDataAccess
{
    int GetPanelIdByPatientId(int patientId);
    string GetPanelAccountByPatientId(int patientId);
    /// <summary>
    /// The From and Till variants each return one latest activity, bounded by the given date on one
    /// side.
    /// </summary>
    IEventData GetLatestActivityForPanelFromDate(int panelId, DateTime fromDate);
    IEventData GetLatestActivityForPanelTillDate(int panelId, DateTime tillDate);
    bool CheckForCombinedClusterInPanel(int panelId, DateTime reportFromDate, DateTime reportTillDate);
    IActivityDeviceLogicConfigurationCollection GetDeviceConfigurationForPanel(int panelId);
    IPanelCombinedInstalltionCollection GetPanelCombinedRooms(int panelId);
    IDailyReportActivityCollection GetReportActivities(int panelId, DateTime reportFromDate, DateTime reportTillDate);
    /// <summary>
    /// The cluster queries take both a patient id and a panel id. The clusters here can also be
    /// limited to the given location types.
    /// </summary>
    IDailyReportClusterCollection GetReportClusters(int patientId, int panelId, DateTime reportFromDate, DateTime reportTillDate, IEnumerable<ActvtTypes> deviceTypeFilter);
    IDailyReportUnknownClusterCollection GetReportUnknownClusters(int patientId, int panelId, DateTime reportFromDate, DateTime reportTillDate);
    IEventDataLostCollection GetDataLostPeriodRowsFromDB(int panelId, DateTime reportFromDate, DateTime reportTillDate);
    IOutOfHomeCollection GetAllOOHDataFromTable(int panelId, DateTime reportFromDate, DateTime reportTillDate);
}
