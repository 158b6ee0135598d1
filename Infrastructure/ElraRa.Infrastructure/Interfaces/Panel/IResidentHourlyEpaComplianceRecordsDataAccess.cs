/*
 * Saves hourly compliance records and answers a non-compliance threshold query and a
 * notification-setting query.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel;

public interface IResidentHourlyEpaComplianceRecordsDataAccess
{
    void SaveHourlyEpaComplianceRecords(List<IResidentHourlyEpaComplianceRecord> records);
    bool IsNonComplianceThresholdPassed(int deviceId, DateTime lastTimeToCheckFrom, int thresholdInHours);
    /// <summary>
    /// Returns a bool and hands back the hour count through an out parameter.
    /// </summary>
    bool GetComplianceNotificationInHours(string panelAccount, out int complianceNotificationInHours);
}
