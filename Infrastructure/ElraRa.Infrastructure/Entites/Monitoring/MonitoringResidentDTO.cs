/*
 * Flat record of one monitored resident: the panel and account it belongs to, the user's identity
 * and contact details, and the service package, device type and supported features. It also covers
 * presence at home, last location, installed detectors and one bool per alert flag. Open alerts
 * and movement level arrive as strings and are not parsed here.
 */
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.User;
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.Infrastructure.Entites.Monitoring
{
    public class MonitoringResidentDTO
    {
        public string OpenAlertsData { get; set; }
        public int PanelId { get; set; }
        public string Account { get; set; }
        public int UserId { get; set; }
        public int VendorId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string IdentificationNumber { get; set; }
        public Gender Gender { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        /// <summary>
        /// Nullable, so the record can carry no first step count time.
        /// </summary>
        public DateTime? FirstStepCountTime { get; set; }
        public string ResidentCode { get; set; }
        public string ServicePackageCode { get; set; }
        public PanelServicePackages PanelServicePackage { get; set; }
        public bool EnableActiveService { get; set; }
        public bool IsAdl { get; set; }
        public PanelDeviceTypes DeviceType { get; set; }
        public bool IsAtHome { get; set; }
        public string LastLocation { get; set; }
        public string MovementLevelData { get; set; }
        public int PanelDevicesCount { get; set; }
        public bool AnalyticSupported { get; set; }
        public bool ExpressSupported { get; set; }
        /// <summary>
        /// These three flags record which detectors are installed. The flags after them, named with
        /// and without a b prefix, are separate bools that all default to false.
        /// </summary>
        public bool isWaterLeakageInstalled { get; set; }
        public bool isSmokeDetectorInstalled { get; set; }
        public bool isGasAlarmInstalled { get; set; }
        public bool bGetPanic { get; set; }
        public bool bGetDoor { get; set; }
        public bool bGetNtAtHm { get; set; }
        public bool bGetTech { get; set; }
        public bool GetExtremeTemperature { get; set; }
        public bool GetLowActivityAlert { get; set; }
        public bool bGetFall { get; set; }
        public bool GetPresenceAlert { get; set; }
        public bool bGetSmoke { get; set; }
        public bool GetGasAlert { get; set; }
        public bool bGetWtLkge { get; set; }
        public bool bGetActvt { get; set; }
        public bool GetUnexpectedEntryExit { get; set; }
        public bool GetExcessiveActivityAlert { get; set; }
        public string GeneralId { get; set; }
        public DateTime? LocationTime { get; set; }
    }
}
