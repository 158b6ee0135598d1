/*
 * Holds a service package's default settings as a mutable object behind
 * IServicePackageDefaultSettings. Each property reads and writes only its own backing field, with
 * no checks and no links between properties. The constructor switches the paired-device offline
 * alert off. Every other member keeps its type default until a caller assigns it.
 */
using ElraRa.Infrastructure.ServicePackages;

namespace BL.Maintenance.ServicePackages
{
    public class ServicePackageDefaultSettings : IServicePackageDefaultSettings
    {
        private bool _notificationAddLocationDetails;
        private bool _notificationAddApplicationLink;
        /// <summary>
        /// These two are nullable, so they start as null rather than 0, and a caller can tell an
        /// unset value from zero.
        /// </summary>
        private int? _periodicTestPeriodDefault;
        private int? _activityReportIntervalDefault;
        /// <summary>
        /// Reference-typed settings (this, the string ids and PeriodicNotificationsSettings) start
        /// as null, so readers must handle null.
        /// </summary>
        private IDefaultEmergencyCallSettings _defaultEmergencyCallSettings;
        private string _userPolicyId;
        private int _offlineThreshold;
        private string _rulesPolicyId;
        private string _affiliated;

        private string _monitoringStation;
        private bool _pairedDeviceOfflineAlertActive;
        private int _pairedDeviceOfflineAlertInterval;
        private IServicePackagePeriodicNotificationsSettings _periodicNotificationsSettings;

        /// <summary>
        /// Sets the paired-device alert to inactive with a zero interval; all other fields keep the
        /// defaults of their types.
        /// </summary>
        public ServicePackageDefaultSettings()
        {
            PairedDeviceOfflineAlertActive = false;
            PairedDeviceOfflineAlertInterval = 0;
        }

        /// <summary>
        /// These are plain pass-through properties, so negative intervals, empty ids or null
        /// objects are stored exactly as given.
        /// </summary>
        public bool NotificationAddApplicationLink { get => _notificationAddApplicationLink; set => _notificationAddApplicationLink = value; }
        public bool NotificationAddLocationDetails { get => _notificationAddLocationDetails; set => _notificationAddLocationDetails = value; }
        public int? PeriodicTestPeriodDefault { get => _periodicTestPeriodDefault; set => _periodicTestPeriodDefault = value; }
        public int? ActivityReportIntervalDefault { get => _activityReportIntervalDefault; set => _activityReportIntervalDefault = value; }
        public IDefaultEmergencyCallSettings DefaultEmergencyCallSettings { get => _defaultEmergencyCallSettings; set => _defaultEmergencyCallSettings = value; }
        public string UserPolicyId { get => _userPolicyId; set => _userPolicyId = value; }
        public int OfflineThreshold { get => _offlineThreshold; set => _offlineThreshold = value; }
        public string RulesPolicyId { get => _rulesPolicyId; set => _rulesPolicyId = value; }
        public string Affiliated { get => _affiliated; set => _affiliated = value; }

        public string MonitoringStation { get => _monitoringStation; set => _monitoringStation = value; }

        public bool PairedDeviceOfflineAlertActive { get => _pairedDeviceOfflineAlertActive; set => _pairedDeviceOfflineAlertActive = value; }
        public int PairedDeviceOfflineAlertInterval { get => _pairedDeviceOfflineAlertInterval; set => _pairedDeviceOfflineAlertInterval = value; }
        public IServicePackagePeriodicNotificationsSettings PeriodicNotificationsSettings { get => _periodicNotificationsSettings; set => _periodicNotificationsSettings = value; }
    }
}
