/*
 * Default settings attached to a service package: emergency call, notification content, test and
 * report intervals, policy ids, offline thresholds and periodic notification timing.
 */
namespace ElraRa.Infrastructure.ServicePackages;

public interface IServicePackageDefaultSettings
{
    IDefaultEmergencyCallSettings DefaultEmergencyCallSettings { get; set; }
    bool NotificationAddApplicationLink { get; set; }
    bool NotificationAddLocationDetails { get; set; }
    /// <summary>
    /// Nullable, unlike OfflineThreshold and PairedDeviceOfflineAlertInterval, so these two
    /// defaults can be left unset.
    /// </summary>
    int? PeriodicTestPeriodDefault { get; set; }
    int? ActivityReportIntervalDefault { get; set; }
    string UserPolicyId { get; set; }
    int OfflineThreshold { get; set; }
    string RulesPolicyId { get; set; }
    string Affiliated { get; set; }
    string MonitoringStation { get; set; }
    bool PairedDeviceOfflineAlertActive { get; set; }
    int PairedDeviceOfflineAlertInterval { get; set; }
    IServicePackagePeriodicNotificationsSettings PeriodicNotificationsSettings { get; set; }
}
