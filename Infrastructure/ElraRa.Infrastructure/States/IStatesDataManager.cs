/*
 * Data operations for panel and device state: recording device changes; panel power, battery,
 * reception and network state; firmware and software update progress; smart plugs; blacklisting
 * and client updates; and reading back system status and diagnostics. Many setters take a
 * panelUpdateTime alongside the ids, and the status reads are keyed by panel id and user email.
 */
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Enums;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Events.ECOP.Protocol.Enums;
using LORRITOR.Bumblebee.Events.ECOP.Protocol.Events;

namespace ElraRa.Infrastructure.States
{
    public interface IStatesDataManager
    {
        /// <summary>
        /// Returns the time as the database reports it.
        /// </summary>
        DateTime GetDbTime();
        void ModifyDeviceName(int panelId, DeviceType deviceType, int deviceId, string deviceName);
        void ModifyUniversalTransmitter(int panelId, DeviceType deviceType, int deviceId, bool isNormallyOpen, bool isPulseDevice, UniversalTransmitterDeviceType utType);
        bool IsDeviceNameInUse(int panelId, int deviceId, string deviceName);
        void UnPanic(int panelId, int panelUserId);
        void RemovePanelFromBlackList(int panelId);
        void FimwareUpdateStartUpdate(FirmwareUpdatePackageInfo fwuInfo);
        /// <summary>
        /// Unlike most members here, this takes the panel id as a string and the device type as an
        /// int.
        /// </summary>
        bool GetDeviceSupervisionFaultState(int deviceId, int deviceType, string panelId);
        IList<SoftwareUpdateStatus> GetSoftwareUpdateStatus(int panelId, DateTime updateStartTime, bool lastRecordOnly);
        /// <summary>
        /// Takes the device type as a short and returns a nullable key.
        /// </summary>
        int? GetDeviceKey(int panelId, int deviceId, short deviceType);
        /// <summary>
        /// The control-panel setters take the panel id and role group id first and the panel update
        /// time last.
        /// </summary>
        void SetControlPanelLowBatState(int controlPanelId, int roleGroupId, bool hasLowBat, DateTime panelUpdateTime);
        void SetContorlPanelEmptyBattery(int controlPanelId, int roleGroupId, bool hasEmptyBattery, DateTime panelUpdateTime);
        void SetContorlPanelBatteryLevel(int controlPanelId, int roleGroupId, byte level, bool hasLowBattery, DateTime panelUpdateTime);
        void SetContorlPanelReceptionLevel(int controlPanelId, int roleGroupId, int receptionLevel, DateTime panelUpdateTime);
        void SetIsMainPowerConnected(int controlPanelId, int roleGroupId, bool isMainPowerConnected, DateTime panelUpdateTime);
        void ResponseToUserCommand(int controlPanelId, IEnumerable<int> clients, Guid correlationId, string commandResponse, DateTime panelUpdateTime);
        /// <summary>
        /// Takes the device id as a short and a nullable key, and returns a plain object.
        /// </summary>
        object UpdateDeviceKey(int panelId, DeviceType deviceType, short deviceId, int? key);
        /// <summary>
        /// Every state argument is nullable, so callers pass only the states they have; deviceName
        /// is an empty string and key is null when omitted.
        /// </summary>
        object AddOrModifyDevice(int controlPanelId, int roleGroupId, DeviceType deviceType, int deviceId, bool? isTampered, bool? isOpen, bool? hasLowBattery, bool? isBypassed, bool? hasSupervisionFault, bool? isLocked, AssociatedOutputType? outputType, int? associatedOutputId, int? owner, string serialNumber, HardwareDevice? hardwareDeviceType, DeviceSecurityMode? securityMode, bool? chime, DevicePartition? paratitions, DateTime panelUpdateTime, bool? isOutdoorMode, bool? isBeepEnable, bool? fullExitBeepsEnabled, bool? doorBellEnabled, string deviceName = "", int? key = null);
        void DeleteSmartPlug(int panelId, int deviceId);
        /// <summary>
        /// batteryLevel is nullable here, while SetContorlPanelBatteryLevel takes a plain byte.
        /// </summary>
        void SetControlPanelStatus(int panelId, int roleGroupId, ECOPPanelStatus panelStatus, bool isMainPowerConnected, byte? batteryLevel, bool hasLowBattery, DateTime panelUpdateTime);
        void AddNewPanelIfNeeded(int panelId, string panelSerialNumber, DateTime updatePanelTime);
        void AddPanelToBlackList(int panelId);
        void EnableCommunityUser(int panelId);
        /// <summary>
        /// Takes the raw ECOPEvent and a version string, whereas SetPanelFirmwareVersion takes the
        /// typed ECOPNewFirmwareVersion event.
        /// </summary>
        void NewFirmwareVersion(ECOPEvent evt, int panelId, string firmwareVersion);
        void SetFirmwareVersion(int panelId, string releaseVersion);
        void FimwareUpdateEnd(int panelId, string result);
        bool CheckPanelForFirmwareUpdate(int panelId);
        void SetPanelFirmwareVersion(int panelId, ECOPNewFirmwareVersion evt);
        /// <summary>
        /// Keyed by serial number rather than panel id, with each capability passed as a separate
        /// string or boolean.
        /// </summary>
        void SetPanelCapabilities(string serialNumber, string releaseNumber, string panelType, string hardware, string majorApplication, string minorApplication, bool timeZoneSupport, bool securityDeviceWithDeviceTypeSupport, bool panelConfigurationsSupport);
        void SetDevcieFirmwareVersion(int panelId, ECOPDeviceNewFirmwareVersion evt);
        void SaveSoftwareUpdateStatusEvent(int panelId, EcopRemoteSoftwareUpdateStatusEvent evt);
        void SetPlugOnOff(int panelId, int deviceId, bool isOn);
        void InsertSmartPlug(int panelId, int deviceId);
        void SetSmartPlugApplianceConnected(int panelId, int deviceId, bool isConnected);
        void SetSmartPlugSurgeProtectorState(int panelId, int deviceId, bool isBlown);
        void UpdateDeviceAddOrResetTime(int panelId, int deviceId, DeviceType deviceType);
        void UpdateDeviceRfLevel(int panelId, int deviceId, DeviceType deviceType, int deviceRfLevel, DateTime panelUpdateTime);
        /// <summary>
        /// One overload takes a panel id; the other takes an email with an optional panel id.
        /// </summary>
        void UpdateClient(int panelId);
        void UpdateClient(string email, int? contorlPanelId);
        /// <summary>
        /// Answers for one user and panel whether state updates exist relative to lastSyncTime.
        /// </summary>
        bool StateUpdatesAvailableForUser(int panelId, string email, DateTime lastSyncTime);
        SystemStatus GetCurrentSystemState(int panelId, string email);
        void AddDeviceDiagnosticInformation(int panelId, ECOPEvent ecopEvent, DateTime eventTime);
        /// <summary>
        /// Reads the diagnostics for one panel between two dates.
        /// </summary>
        List<DevicesDiagnosticInformation> GetDeviceDiagnosticInformation(DateTime fromDate, DateTime toDate, int panelId);
        /// <summary>
        /// Installed modules and the primary method are nullable; the current method is required.
        /// </summary>
        void SetControlPanelNetworkStatus(int panelId, InstalledModulesEnum? installedModules, CommunicationMethodEnum? primaryCommunicationMethod, bool isSimCardReady, CommunicationMethodEnum currentCommunicationMethod, DateTime panelUpdateTime);
    }
}
