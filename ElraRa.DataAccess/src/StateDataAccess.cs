/*
 * Translates panel events and client queries into stored-procedure calls, one procedure per
 * operation, through DatabaseConnector, with _logger tracing many of them. Most methods cast enums
 * to numbers, forward their arguments and return nothing, a raw scalar, or rows mapped into entity
 * lists. Several state setters get back the stored last update time and, when it is later than the
 * incoming panel time, write an Info entry instead of failing. On the read side,
 * GetCurrentSystemState takes the first row of the system-state procedure and
 * GetPanelStatusFromDataRow turns it into a SystemStatus, with a second query for the alarm
 * device's label. The class holds no fields besides constant column names, so no call depends on
 * an earlier one.
 */
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Types.StringEnum;
using LORRITOR.Bumblebee.Events.ECOP.Protocol;
using LORRITOR.Bumblebee.Events.ECOP.Protocol.Enums;
using LORRITOR.Bumblebee.Events.ECOP.Protocol.Events;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ElraRa.Infrastructure;
using ElraRa.Infrastructure.DataAccess;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.States;

namespace ElraRa.DataAccess
{
    /// <summary>
    /// Every public method runs its own independent database call; nothing here wraps several calls
    /// in one unit.
    /// </summary>
    public class StateDataAccess:BaseDatabaseObject, IStatesDataManager
    {


    /// <summary>
    /// The try/finally writes the exit trace even when the procedure throws; the exception still
    /// reaches the caller because nothing here catches it.
    /// </summary>
    public void ModifyDeviceName(int panelId, DeviceType deviceType, int deviceId, string deviceName) {
        
        try
        {
            _logger.DebugMethodEntranceWithPanelId(nameof(ModifyDeviceName), panelId, deviceType, panelId, deviceName);

            // The device type is sent as its int value and comes before the device id for this
            // procedure.
            DatabaseConnector.ExecuteNonQuery("uspWS_ModifyDeviceName",
                panelId, (int) deviceType, deviceId, deviceName);

        }
        finally
        {
            _logger.DebugMethodExit(nameof(ModifyDeviceName), panelId, deviceType, panelId, deviceName);
        }


    }

        /// <summary>
        /// This procedure takes the device id before the device type, the reverse of
        /// ModifyDeviceName, so the order of the arguments must stay matched to each procedure.
        /// </summary>
        public void ModifyUniversalTransmitter(int panelId, DeviceType deviceType, int deviceId, bool isNormallyOpen, bool isPulseDevice, UniversalTransmitterDeviceType utType)
        {
            try
            {
                _logger.DebugMethodEntranceWithPanelId(nameof(ModifyUniversalTransmitter), panelId, deviceType, deviceId, isNormallyOpen, isPulseDevice, (int)utType);

                DatabaseConnector.ExecuteNonQuery("uspStateDevices_InsertUniversalTransmitterParams",
                    panelId, deviceId, (int)deviceType, isNormallyOpen, isPulseDevice, (int)utType);
            }
            finally
            {
                _logger.DebugMethodExit(nameof(ModifyUniversalTransmitter), panelId, deviceType, panelId, isNormallyOpen, isPulseDevice, (int)utType);
            }
        }

    /// <summary>
    /// Convert.ToBoolean turns the scalar into the answer: a null result gives false, and a nonzero
    /// number gives true.
    /// </summary>
    public bool IsDeviceNameInUse(int panelId, int deviceId, string deviceName)
    {
       
        try
        {
            _logger.DebugMethodEntranceWithPanelId(nameof(IsDeviceNameInUse), panelId, null, panelId, deviceName);

            return Convert.ToBoolean(
                DatabaseConnector.ExecuteScalar("uspStateDevices_IsDeviceNameInUse", panelId, deviceId, deviceName));
        }
        finally
        {
            _logger.DebugMethodExit(nameof(IsDeviceNameInUse), panelId, null, panelId, deviceName);
        }

    }

        /// <summary>
        /// Uses a new PanelsDatabaseObject for each call and records the PanelUnPanicActivated
        /// activity before calling SetUnPanic. If the activity record throws, SetUnPanic is never
        /// reached.
        /// </summary>
        public void UnPanic(int panelId, int panelUserId)
        {
            var pDa = new PanelsDatabaseObject();
            pDa.ReocrdLogActivity(panelId, (int) PanelActivityTypeEnum.PanelUnPanicActivated);
            pDa.SetUnPanic(panelId, panelUserId);
        }

        #region Panel BlackList
        /// <summary>
        /// Remove panel from Black List: uspPanelsBlackList_Remove
        /// </summary>
        public void RemovePanelFromBlackList(int panelId)
        {
            DatabaseConnector.ExecuteNonQuery("uspPanelsBlackList_Remove", panelId);
        }
        #endregion

        /// <summary>
        /// Forwards three fields of the package info. fwuInfo must not be null, since its members
        /// are read while the arguments are built.
        /// </summary>
        public void FimwareUpdateStartUpdate(FirmwareUpdatePackageInfo fwuInfo)
        {
            DatabaseConnector.ExecuteNonQuery("uspFWStartFirmwareUpdate",
                fwuInfo.PanelId,
                fwuInfo.FtpPath,
                fwuInfo.TargetFirmware);
        }


        /// <summary>
        /// Only the first row is read, and an empty result returns false, so callers cannot tell a
        /// device with no record from one without a fault. The panel id goes in as a string here,
        /// unlike the int used elsewhere.
        /// </summary>
        public bool GetDeviceSupervisionFaultState(int deviceId, int deviceType, string panelId)
        {

                using (
                    var supervisionDataReader = DatabaseConnector.ExecuteReader(
                        "uspState_GetDeviceSupervisionState",
                        deviceId, deviceType, panelId))
                {
                    // The reader is disposed by the using block even on the early return.
                    if (supervisionDataReader.Read())
                    {
                        return (bool)supervisionDataReader["HasSupervisionFault"];
                    }
                }
            

            return false;
        }

        /// <summary>
        /// True only for Tamper and WallTamper; every other device type gives false.
        /// </summary>
        private static bool IsDeviceAlwaysNeededForFaultDevices(DeviceType deviceType)
        {
            if ((deviceType == DeviceType.Tamper)
                || (deviceType == DeviceType.WallTamper))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads the procedure into a DataTable and maps each row with
        /// SoftwareUpdateStatus.CreateFromDataRow, keeping row order. No rows gives an empty list,
        /// never null.
        /// </summary>
        public IList<SoftwareUpdateStatus> GetSoftwareUpdateStatus(int panelId, DateTime updateStartTime,
            bool lastRecordOnly)
        {
            return
              DatabaseConnector.ExecuteDataTable("uspGetSoftwareUpdateStatus", panelId, updateStartTime, lastRecordOnly).Rows.Cast<DataRow>()
                  .Select(dataRow => SoftwareUpdateStatus.CreateFromDataRow(dataRow)).ToList();
        }

        /// <summary>
        /// The unboxing cast gives null for a null scalar. Any other result must be a boxed int,
        /// because unboxing does not convert between numeric types.
        /// </summary>
        public int? GetDeviceKey(int panelId, int deviceId, short deviceType)
        {
            return (int?)DatabaseConnector.ExecuteScalar("uspStateDevices_GetKey", panelId, deviceId, deviceType);
        }

        /// <summary>
        /// Throws ArgumentNullException for a null device after the entrance trace but before any
        /// database call, so no exit trace follows. The control-panel flag is derived from the
        /// device type and sent as its own argument, and messageId may be null. The scalar the
        /// procedure returns is discarded.
        /// </summary>
        public void SetSecurityAlarm(int panelId, int roleGroupId, bool newStatus, Guid? messageId, int? changingUserId, Device changingDevice, DateTime panelUpdateTime)
        {
            _logger.DebugMethodEntranceWithEcopData(nameof(SetSecurityAlarm), panelId, null,
                panelId, roleGroupId, newStatus, changingUserId, changingDevice, panelUpdateTime);

            if (changingDevice == null)
            {
                throw new ArgumentNullException(nameof(changingDevice), "Device parameter cannot be Null");
            }

            var isControlPanel = changingDevice.DeviceType == DeviceType.ControlPanel;

            DatabaseConnector.ExecuteScalar("uspState_SetSecurityAlarm",
                panelId,
                roleGroupId,
                newStatus,
                changingUserId,
                (int)changingDevice.DeviceType,
                changingDevice.DeviceId,
                messageId,
                panelUpdateTime,
                isControlPanel);

            _logger.DebugMethodExitWithEcopData(nameof(SetSecurityAlarm), panelId, null,
                panelId, roleGroupId, newStatus, changingUserId, changingDevice, panelUpdateTime);
        }

        /// <summary>
        /// device must not be null, because its id and type are read while the arguments are built.
        /// The bypass state goes to the procedure as its int value.
        /// </summary>
        public void SetDeviceBypassed(int controlPanelId, int roleGroupId, BypassState bypassState, Device device, DateTime panelUpdateTime)
        {
            _logger.DebugMethodEntranceWithEcopData(nameof(SetDeviceBypassed), controlPanelId, null,
                controlPanelId, roleGroupId, bypassState, device, panelUpdateTime);

            DatabaseConnector.ExecuteNonQuery("uspStateDevices_SetBypassState",
                controlPanelId,
                roleGroupId,
                (int)bypassState,
                device.DeviceId,
                (int)device.DeviceType,
                panelUpdateTime);

            _logger.DebugMethodExitWithEcopData(nameof(SetDeviceBypassed), controlPanelId, null,
                controlPanelId, roleGroupId, bypassState, device, panelUpdateTime);
        }

        /// <summary>
        /// The procedure receives the panel, role group, sounding flag and time. The device appears
        /// only in the traces.
        /// </summary>
        public void SetSirenState(int controlPanelId, int roleGroupId, bool isSirenSounding, Device device, DateTime panelUpdateTime)
        {
            _logger.DebugMethodEntrance(nameof(SetSirenState), controlPanelId, roleGroupId, isSirenSounding, device, panelUpdateTime);

            DatabaseConnector.ExecuteNonQuery("uspState_SetSirenSound", controlPanelId, roleGroupId, isSirenSounding, panelUpdateTime);

            _logger.DebugMethodExit(nameof(SetSirenState), controlPanelId, roleGroupId, isSirenSounding, device, panelUpdateTime);
        }

        /// <summary>
        /// Each alarm type goes to its own procedure, all with the same argument list, and
        /// Temperature and Other share one. Any other value throws ArgumentException before the
        /// database is touched. Each procedure returns a scalar that is checked below as the stored
        /// last update time.
        /// </summary>
        public void SetSafetyAlarmState(AlarmDeviceType alarmType, int controlPanelId, int roleGroupId, bool alarmIsOn, int? userId, Device device, DateTime panelUpdateTime)
        {
            _logger.DebugMethodEntrance(nameof(SetSafetyAlarmState), alarmType, controlPanelId, roleGroupId, alarmIsOn, userId, device, panelUpdateTime);

            object lastUpdateTime;
            switch (alarmType)
            {
                case AlarmDeviceType.Fire:
                    lastUpdateTime = DatabaseConnector.ExecuteScalar("uspState_SetFireAlarm",
                        controlPanelId, alarmIsOn, roleGroupId, userId, device.DeviceType, device.DeviceId, panelUpdateTime);
                    break;
                case AlarmDeviceType.Flood:
                    lastUpdateTime = DatabaseConnector.ExecuteScalar("uspState_SetWaterLeakageAlarm",
                        controlPanelId, alarmIsOn, roleGroupId, userId, device.DeviceType, device.DeviceId, panelUpdateTime);
                    break;
                case AlarmDeviceType.Gas:
                    lastUpdateTime = DatabaseConnector.ExecuteScalar("uspState_SetSafetyAlarm",
                        controlPanelId, alarmIsOn, roleGroupId, userId, device.DeviceType, device.DeviceId, panelUpdateTime);
                    break;
                case AlarmDeviceType.Temperature:
                case AlarmDeviceType.Other:
                    lastUpdateTime = DatabaseConnector.ExecuteScalar("uspState_SetOtherAlarm",
                        controlPanelId, alarmIsOn, roleGroupId, userId, device.DeviceType, device.DeviceId, panelUpdateTime);
                    break;
                // Covers enum values outside the listed cases, including numbers cast into
                // AlarmDeviceType.
                default:
                    throw new ArgumentException(string.Format("Safety alarm type [{0}] is not supported", alarmType), nameof(alarmType));
            }

            // The result is read as the time already stored. If it is later than panelUpdateTime,
            // for example stored 10:05 against an incoming 10:00, the incoming event is older than
            // the saved state and an Info entry records both times. Nothing is thrown, and a null
            // scalar skips the check.
            if (lastUpdateTime != null && panelUpdateTime < (DateTime)lastUpdateTime)
            {
                _logger.Info(nameof(SetSafetyAlarmState), "The pandelUpdateTime in the Database is newer then the command", controlPanelId, default(Guid?),
                    string.Format("DB:{0} New:{1}", lastUpdateTime, panelUpdateTime),
                    alarmType, controlPanelId, roleGroupId, alarmIsOn, device, panelUpdateTime);
            }

            _logger.DebugMethodExit(nameof(SetSafetyAlarmState), alarmType, controlPanelId, roleGroupId, alarmIsOn, userId, device, panelUpdateTime);
        }

        /// <summary>
        /// Same pattern as SetSafetyAlarmState: one procedure call, then an Info entry when the
        /// returned stored time is later than the incoming panel time.
        /// </summary>
        public void SetControlPanelLowBatState(int controlPanelId, int roleGroupId, bool hasLowBat, DateTime panelUpdateTime)
        {
            _logger.DebugMethodEntrance(nameof(SetControlPanelLowBatState), controlPanelId, roleGroupId, hasLowBat, panelUpdateTime);

            var lastUpdateTime = DatabaseConnector.ExecuteScalar("uspState_SetControlPanelLowBatState", controlPanelId, hasLowBat, roleGroupId, panelUpdateTime);

            if (lastUpdateTime != null && panelUpdateTime < (DateTime)lastUpdateTime)
            {
                _logger.Info(nameof(SetControlPanelLowBatState), "The pandelUpdateTime in the Database is newer then the command", controlPanelId, default(Guid?),
                    string.Format("DB:{0} New:{1}", lastUpdateTime, panelUpdateTime),
                    controlPanelId, roleGroupId, hasLowBat, panelUpdateTime);
            }

            _logger.DebugMethodExit(nameof(SetControlPanelLowBatState), controlPanelId, roleGroupId, hasLowBat, panelUpdateTime);
        }

        /// <summary>
        /// Unlike the other setters, this one also passes DateTime.Now, the local clock of this
        /// process, after the panel's own update time, so the procedure gets both.
        /// </summary>
        public void SetContorlPanelEmptyBattery(int controlPanelId, int roleGroupId, bool hasEmptyBattery, DateTime panelUpdateTime)
        {
            _logger.DebugMethodEntrance(nameof(SetContorlPanelEmptyBattery), controlPanelId, roleGroupId, hasEmptyBattery, panelUpdateTime);

            var lastUpdateTime = DatabaseConnector.ExecuteScalar("uspState_SetContorlPanelEmptyBattery", controlPanelId, hasEmptyBattery, roleGroupId, panelUpdateTime, DateTime.Now);

            if (lastUpdateTime != null && panelUpdateTime < (DateTime)lastUpdateTime)
            {
                _logger.Info("SetControlPanelLowBatState", "The pandelUpdateTime in the Database is newer then the command", controlPanelId, default(Guid?),
                    string.Format("DB:{0} New:{1}", lastUpdateTime, panelUpdateTime),
                    controlPanelId, roleGroupId, hasEmptyBattery, panelUpdateTime);
            }

            _logger.DebugMethodExit(nameof(SetContorlPanelEmptyBattery), controlPanelId, roleGroupId, hasEmptyBattery, panelUpdateTime);
        }

        /// <summary>
        /// The device type is narrowed to byte and the id to short, so ids must fit in a short. The
        /// returned time goes through the same staleness check as the other setters.
        /// </summary>
        public void SetSupervision(int controlPanelId, int roleGroupId, bool supervisionLost, Device device, DateTime panelUpdateTime)
        {
            _logger.DebugMethodEntrance(nameof(SetSupervision), controlPanelId, roleGroupId, supervisionLost, device, panelUpdateTime);

            var lastUpdateTime = DatabaseConnector.ExecuteScalar("uspState_SetSupervision",
                controlPanelId,
                (byte)device.DeviceType,
                (short)device.DeviceId,
                supervisionLost,
                roleGroupId,
                panelUpdateTime);

            if (lastUpdateTime != null && panelUpdateTime < (DateTime)lastUpdateTime)
            {
                _logger.Info(nameof(SetSupervision), "The pandelUpdateTime in the Database is newer then the command", controlPanelId, default(Guid?),
                    string.Format("DB:{0} New:{1}", lastUpdateTime, panelUpdateTime),
                    controlPanelId, roleGroupId, supervisionLost, device, panelUpdateTime);
            }

            _logger.DebugMethodExit(nameof(SetSupervision), controlPanelId, roleGroupId, supervisionLost, device, panelUpdateTime);
        }

        /// <summary>
        /// The raw level and the low-battery flag are forwarded separately; neither is derived from
        /// the other here.
        /// </summary>
        public void SetContorlPanelBatteryLevel(int controlPanelId, int roleGroupId, byte level, bool hasLowBattery, DateTime panelUpdateTime)
        {
            _logger.DebugMethodEntrance(nameof(SetContorlPanelBatteryLevel), controlPanelId, roleGroupId, level, panelUpdateTime);

            var lastUpdateTime = DatabaseConnector.ExecuteScalar("uspState_SetContorlPanelBatteryLevel", controlPanelId, hasLowBattery, level, roleGroupId, panelUpdateTime);

            if (lastUpdateTime != null && panelUpdateTime < (DateTime)lastUpdateTime)
            {
                _logger.Info(nameof(SetContorlPanelBatteryLevel), "The pandelUpdateTime in the Database is newer then the command", controlPanelId, default(Guid?),
                    string.Format("DB:{0} New:{1}", lastUpdateTime, panelUpdateTime),
                    controlPanelId, roleGroupId, level, panelUpdateTime);
            }

            _logger.DebugMethodExit(nameof(SetContorlPanelBatteryLevel), controlPanelId, roleGroupId, level, panelUpdateTime);
        }

        /// <summary>
        /// The reception level is forwarded as an int with no range check in this method.
        /// </summary>
        public void SetContorlPanelReceptionLevel(int controlPanelId, int roleGroupId, int receptionLevel, DateTime panelUpdateTime)
        {
            _logger.DebugMethodEntrance(nameof(SetContorlPanelReceptionLevel), controlPanelId, roleGroupId, receptionLevel, panelUpdateTime);

            var lastUpdateTime = DatabaseConnector.ExecuteScalar("uspState_SetContorlPanelReceptionLevel", controlPanelId, receptionLevel, roleGroupId, panelUpdateTime);

            if (lastUpdateTime != null && panelUpdateTime < (DateTime)lastUpdateTime)
            {
                _logger.Info(nameof(SetContorlPanelReceptionLevel), "The pandelUpdateTime in the Database is newer then the command", controlPanelId, default(Guid?),
                    string.Format("DB:{0} New:{1}", lastUpdateTime, panelUpdateTime),
                    controlPanelId, roleGroupId, receptionLevel, panelUpdateTime);
            }

            _logger.DebugMethodExit("SetContorlPanelBatteryLevel", controlPanelId, roleGroupId, receptionLevel, panelUpdateTime);
        }

        /// <summary>
        /// Follows the same call-then-compare pattern, with the power flag placed before the role
        /// group.
        /// </summary>
        public void SetIsMainPowerConnected(int controlPanelId, int roleGroupId, bool isMainPowerConnected, DateTime panelUpdateTime)
        {
            _logger.DebugMethodEntrance(nameof(SetIsMainPowerConnected), controlPanelId, roleGroupId, isMainPowerConnected, panelUpdateTime);

            var lastUpdateTime = DatabaseConnector.ExecuteScalar("uspState_SetIsMainPowerConnected", controlPanelId, isMainPowerConnected, roleGroupId, panelUpdateTime);

            if (lastUpdateTime != null && panelUpdateTime < (DateTime)lastUpdateTime)
            {
                _logger.Info(nameof(SetIsMainPowerConnected), "The pandelUpdateTime in the Database is newer then the command", controlPanelId, default(Guid?),
                    string.Format("DB:{0} New:{1}", lastUpdateTime, panelUpdateTime),
                    controlPanelId, roleGroupId, isMainPowerConnected, panelUpdateTime);
            }

            _logger.DebugMethodExit(nameof(SetIsMainPowerConnected), controlPanelId, roleGroupId, isMainPowerConnected, panelUpdateTime);
        }

        /// <summary>
        /// Uses the magnet-state procedure. Here the role group comes after the device fields, and
        /// the device id is sent as an int while its type is narrowed to byte.
        /// </summary>
        public void SetDoorState(int controlPanelId, int roleGroupId, bool isOpen, Device device, DateTime panelUpdateTime)
        {
            _logger.DebugMethodEntrance(nameof(SetDoorState), controlPanelId, roleGroupId, isOpen, device, panelUpdateTime);

            DatabaseConnector.ExecuteNonQuery("uspState_SetMagnetState",
                controlPanelId,
                (byte)device.DeviceType,
                device.DeviceId,
                roleGroupId,
                isOpen,
                panelUpdateTime);

            _logger.DebugMethodExit(nameof(SetDoorState), controlPanelId, roleGroupId, isOpen, device, panelUpdateTime);
        }

        /// <summary>
        /// Writes one message per client, all with the same correlation id and response text. An
        /// empty client list makes no database call. An exception stops the loop, so clients later
        /// in the sequence get no call.
        /// </summary>
        public void ResponseToUserCommand(int controlPanelId, IEnumerable<int> clients, Guid correlationId, string commandResponse, DateTime panelUpdateTime)
        {
            _logger.DebugMethodEntrance(nameof(ResponseToUserCommand), controlPanelId, clients, correlationId, commandResponse, panelUpdateTime);

            foreach (var clientId in clients)
            {
                DatabaseConnector.ExecuteNonQuery("uspState_SetUserMessage", controlPanelId, commandResponse, correlationId, clientId, panelUpdateTime);
            }

            _logger.DebugMethodExit(nameof(ResponseToUserCommand), controlPanelId, clients, correlationId, commandResponse, panelUpdateTime);
        }

        /// <summary>
        /// Writes no traces and does no staleness check. panicUserId may be null, and the device
        /// fields are narrowed to byte and short.
        /// </summary>
        public void SetPanicAlarm(int controlPanelId, int roleGroupId, bool newStatus, int? panicUserId, Device device, DateTime updateTime)
        {
            DatabaseConnector.ExecuteNonQuery("uspState_SetPanicAlarm",
                controlPanelId,
                newStatus,
                roleGroupId,
                panicUserId,
                (byte)device.DeviceType,
                (short)device.DeviceId,
                updateTime);
        }

        /// <summary>
        /// Returns the raw scalar for the caller to interpret. A null key is forwarded as null, and
        /// the id is passed before the type.
        /// </summary>
        public object UpdateDeviceKey(int panelId, DeviceType deviceType, short deviceId, int? key)
        {
            return DatabaseConnector.ExecuteScalar("uspStateDevices_UpdateKey", panelId, deviceId, (byte)deviceType, key);
        }

        /// <summary>
        /// Inserts or updates one device in a single procedure call and returns the procedure's
        /// scalar unchanged. Nullable enums stay null through the nullable casts below. The stored
        /// name comes from GetDefaultDeviceName rather than straight from deviceName.
        /// </summary>
        public object AddOrModifyDevice(int controlPanelId, int roleGroupId, DeviceType deviceType, int deviceId,
            bool? isTampered, bool? isOpen, bool? hasLowBattery, bool? isBypassed, bool? hasSupervisionFault, bool? isLocked,
            AssociatedOutputType? outputType, int? associatedOutputId, int? owner, string serialNumber,
            HardwareDevice? hardwareDeviceType, DeviceSecurityMode? securityMode, bool? chime, DevicePartition? paratitions,
            DateTime panelUpdateTime, bool? isOutdoorMode, bool? isBeepEnable, bool? fullExitBeepsEnabled, bool? doorBellEnabled,
            string deviceName = "", int? key = null)
        {
            _logger.DebugMethodEntrance(nameof(AddOrModifyDevice), controlPanelId, null, null,
                controlPanelId, roleGroupId, deviceType, deviceId, isTampered, isOpen, hasLowBattery, isBypassed,
                hasSupervisionFault, isLocked, outputType, associatedOutputId, owner, serialNumber, hardwareDeviceType,
                securityMode, chime, paratitions, panelUpdateTime, deviceName);

            return DatabaseConnector.ExecuteScalar("uspStateDevices_AddOrModifyDevice",
                controlPanelId,
                (short)deviceId,
                (byte)deviceType,
                GetDefaultDeviceName(deviceType, deviceId, deviceName),
                roleGroupId,
                (short?)hardwareDeviceType,
                isTampered,
                isOpen,
                hasLowBattery,
                chime,
                (byte?)securityMode,
                (paratitions & DevicePartition.Partition2) == DevicePartition.Partition2,
                (paratitions & DevicePartition.Partition3) == DevicePartition.Partition3,
                (byte)(isBypassed == true ? 1 : 0),
                hasSupervisionFault,
                isLocked,
                (byte?)outputType,
                (short?)associatedOutputId,
                owner,
                panelUpdateTime,
                serialNumber,
                isOutdoorMode,
                isBeepEnable,
                fullExitBeepsEnabled,
                doorBellEnabled,
                key);
        }

        /// <summary>
        /// Builds the stored name from the device type and id. The caller's deviceName is used only
        /// for GenericDevice and Camera. For example, FloodDetector 4 gives "Flood Detector-4",
        /// UniversalTransmitter 9 gives "U.T-9", and Tamper 5 gives "Tamper-5" through the enum
        /// name in the default case.
        /// </summary>
        private static string GetDefaultDeviceName(DeviceType deviceType, int deviceId, string deviceName = "")
        {
            switch (deviceType)
            {
                case DeviceType.FloodDetector:
                    return string.Format("{0}-{1}", "Flood Detector", deviceId);
                case DeviceType.WallTamper:
                case DeviceType.OutdoorSiren:
                case DeviceType.IndoorSiren:
                    // These three types are numbered as id minus 56 plus 1, so id 56 shows as 1
                    // and id 58 as 3, for example "IndoorSiren-3".
                    return string.Format("{0}-{1}", deviceType, deviceId - 56 + 1);
                case DeviceType.UniversalTransmitter:
                    return string.Format("U.T-{0}", deviceId);
                case DeviceType.UniversalTransmitterSabotageOrOpenState:
                    return string.Format("U.T.S-{0}", deviceId);
                case DeviceType.GenericDevice:
                    // deviceName must not be null here. Tracing "Generic_Type_Water_Valve" with id
                    // 3: upper case, the prefix removed leaves "_WATER_VALVE", underscores become
                    // spaces, trimming gives "WATER VALVE", and the result is "WATER VALVE-3".
                    deviceName = deviceName.ToUpper().Replace("GENERIC_TYPE", string.Empty).Replace("_", " ").Trim();
                    return string.Format("{0}-{1}", deviceName, deviceId);
                case DeviceType.Camera:
                    // Returned as given, so a camera added without a name gets the empty default.
                    return deviceName;
                default:
                    return string.Format("{0}-{1}", deviceType, deviceId);
            }
        }

        /// <summary>
        /// The scalar is cast to string: a null result gives null, and a non-string value throws
        /// InvalidCastException. The type is narrowed to short here rather than byte as in the
        /// state setters.
        /// </summary>
        public string DeleteDevice(int panelId, int roleGroupId, Device device, DateTime panelUpdateTime)
        {
            _logger.DebugMethodEntrance(nameof(DeleteDevice), panelId, null, null, panelId, roleGroupId, device, panelUpdateTime);

            return (string)DatabaseConnector.ExecuteScalar("uspStateDevices_deleteDevice",
                panelId,
                roleGroupId,
                device.DeviceId,
                (short)device.DeviceType,
                panelUpdateTime);
        }

        public void DeleteSmartPlug(int panelId, int deviceId)
        {
            DatabaseConnector.ExecuteNonQuery("uspState_DeleteSmartPlug", panelId, deviceId);
        }

        /// <summary>
        /// Maps the ECOP status to the numeric arm state the procedure stores. These codes match
        /// what GetPanelStatusFromDataRow reads back: 0 is disarmed, 2 is forced and 3 is delayed.
        /// </summary>
        public void SetControlPanelStatus(int panelId, int roleGroupId, ECOPPanelStatus panelStatus, bool isMainPowerConnected, byte? batteryLevel, bool hasLowBattery, DateTime panelUpdateTime)
        {
            _logger.DebugMethodEntranceWithPanelId(nameof(SetControlPanelStatus), panelId,
                panelId, roleGroupId, panelStatus, isMainPowerConnected, batteryLevel, hasLowBattery, panelUpdateTime);

            // Starts at 0, so Ready, NotReady and any status not listed are stored as disarmed.
            var armState = 0;
            switch (panelStatus)
            {
                case ECOPPanelStatus.Disarmed:
                    armState = 0;
                    break;
                case ECOPPanelStatus.Armed:
                    armState = 1;
                    break;
                case ECOPPanelStatus.ArmedPartial:
                    armState = 5;
                    break;
                case ECOPPanelStatus.ArmedForced:
                    armState = 2;
                    break;
                case ECOPPanelStatus.ExitDelay:
                    armState = 3;
                    break;
                case ECOPPanelStatus.ArmedInstant:
                    armState = 4;
                    break;
                case ECOPPanelStatus.EntryDelay:
                    armState = 7;
                    break;
                case ECOPPanelStatus.Ready:
                    break;
                case ECOPPanelStatus.NotReady:
                    break;
            }

            DatabaseConnector.ExecuteNonQuery("uspState_SetPanelStatus",
                panelId,
                1,
                roleGroupId,
                isMainPowerConnected,
                batteryLevel,
                hasLowBattery,
                armState,
                panelUpdateTime);

            _logger.DebugMethodExitWithPanelId(nameof(SetControlPanelStatus), panelId,
                panelId, roleGroupId, panelStatus, isMainPowerConnected, batteryLevel, hasLowBattery, panelUpdateTime);
        }

        /// <summary>
        /// The arm state, device type and partition are each sent as ints. The partition is a
        /// bitwise value and is sent whole, with all its set bits.
        /// </summary>
        public void SetArmState(int panelId, int roleGroupId, ArmState armState, Device device, DevicePartition partition, DateTime panelUpdateTime)
        {
            _logger.DebugMethodEntranceWithPanelId(nameof(SetArmState), panelId, panelId, roleGroupId, armState, device, panelUpdateTime);

            DatabaseConnector.ExecuteNonQuery("uspState_SetArmState",
                panelId,
                roleGroupId,
                (int)armState,
                (int)device.DeviceType,
                device.DeviceId,
                (int)partition,
                panelUpdateTime);

            _logger.DebugMethodExitWithPanelId(nameof(SetArmState), panelId, panelId, roleGroupId, armState, device, panelUpdateTime);
        }

        /// <summary>
        /// The procedure identifies the panel by serial number and update time.
        /// </summary>
        public void AddNewPanelIfNeeded(int panelId, string panelSerialNumber, DateTime updatePanelTime)
        {
            DatabaseConnector.ExecuteNonQuery("uspState_AddNewPanelIfNeed", panelSerialNumber, updatePanelTime);
        }

        /// <summary>
        /// Counterpart of RemovePanelFromBlackList; both take only the panel id.
        /// </summary>
        public void AddPanelToBlackList(int panelId)
        {
            DatabaseConnector.ExecuteNonQuery("uspPanelsBlackList_Insert", panelId);
        }

        public void EnableCommunityUser(int panelId)
        {
            DatabaseConnector.ExecuteNonQuery("uspILA_CommunityUserEnable", panelId);
        }

        /// <summary>
        /// Stores the version string with uspUpdateFirmwareVersion; SetFirmwareVersion below uses a
        /// different procedure and also logs at Info.
        /// </summary>
        public void NewFirmwareVersion(ECOPEvent evt, int panelId, string firmwareVersion)
        {
            DatabaseConnector.ExecuteNonQuery("uspUpdateFirmwareVersion", panelId, firmwareVersion);
        }

        public void SetFirmwareVersion(int panelId, string releaseVersion)
        {
            _logger.Info(nameof(SetFirmwareVersion), string.Format("The update release version {0}", releaseVersion), panelId);

            DatabaseConnector.ExecuteNonQuery("uspFWUpdateFirmwareVersion", panelId, releaseVersion);
        }

        /// <summary>
        /// Pairs with FimwareUpdateStartUpdate; both use the panel id, and this one passes the
        /// result text.
        /// </summary>
        public void FimwareUpdateEnd(int panelId, string result)
        {
            DatabaseConnector.ExecuteNonQuery("uspFWEndFirmwareUpdate", panelId, result);
        }

        /// <summary>
        /// Direct cast: the scalar must be a boxed bool, so a null or DBNull result throws instead
        /// of returning false.
        /// </summary>
        public bool CheckPanelForFirmwareUpdate(int panelId)
        {
            return (bool)DatabaseConnector.ExecuteScalar("uspFWCheckPanelForFirmwareUpdate", panelId);
        }

        /// <summary>
        /// Flattens all version fields of the event into one call, in the order the procedure takes
        /// them. evt must not be null.
        /// </summary>
        public void SetPanelFirmwareVersion(int panelId, ECOPNewFirmwareVersion evt)
        {
            DatabaseConnector.ExecuteNonQuery("uspUpdatePanelFirmwareVersion",
                panelId,
                evt.ReleaseNumber,
                evt.PanelType,
                evt.Hardware,
                evt.MajorApplication,
                evt.MinorApplication,
                evt.MemoryMap,
                evt.MajorBoot,
                evt.MinorBoot,
                evt.MajorUpadateLoader,
                evt.MinorUpdateLoader,
                evt.MajorMasterLoader,
                evt.MinorMasterLoader,
                evt.SystemFileMajor,
                evt.SystemFileMinor,
                evt.SecAlgsMajor,
                evt.SecAlgsMinor,
                evt.ApplicationId,
                evt.CustomerId,
                evt.CurrentVersion,
                evt.RfHardware,
                evt.RfMajor,
                evt.RfMinor,
                evt.RfBuild,
                evt.RfMemoryMap);
        }

        /// <summary>
        /// Keyed by serial number rather than panel id; the three support flags are forwarded as
        /// given.
        /// </summary>
        public void SetPanelCapabilities(string serialNumber, string releaseNumber, string panelType, string hardware, string majorApplication, string minorApplication, bool timeZoneSupport, bool securityDeviceWithDeviceTypeSupport, bool panelConfigurationsSupport)
        {
            DatabaseConnector.ExecuteNonQuery("uspUpdatePanelCapabilities",
                serialNumber,
                releaseNumber,
                panelType,
                hardware,
                majorApplication,
                minorApplication,
                timeZoneSupport,
                securityDeviceWithDeviceTypeSupport,
                panelConfigurationsSupport);
        }

        /// <summary>
        /// The device type comes from evt.GetDeviceType(), while evt.ActualDeviceType is sent
        /// separately after the device id.
        /// </summary>
        public void SetDevcieFirmwareVersion(int panelId, ECOPDeviceNewFirmwareVersion evt)
        {
            DatabaseConnector.ExecuteNonQuery("uspUpdateDeviceFirmwareVersion",
                panelId,
                evt.GetDeviceType(),
                evt.DeviceId,
                evt.ActualDeviceType,
                evt.Hardware,
                evt.MajorApplication,
                evt.MinorApplication,
                evt.MainBuild,
                evt.MajorBoot,
                evt.MinorBoot,
                evt.MainBootBuild,
                evt.MemoryMap,
                evt.CurrentVersion,
                evt.RfHardware,
                evt.RfMajor,
                evt.RfMinor,
                evt.RfBuild,
                evt.RfMemoryMap);
        }

        /// <summary>
        /// Copies every status field of the event into a single insert call.
        /// </summary>
        public void SaveSoftwareUpdateStatusEvent(int panelId, EcopRemoteSoftwareUpdateStatusEvent evt)
        {
            DatabaseConnector.ExecuteNonQuery("uspInsertSoftwareUpdateStatus",
                panelId,
                evt.UpdateStatus,
                evt.ErrorNumber,
                evt.RetryNumber,
                evt.FileIdDeviceType,
                evt.FileIdApplicationType,
                evt.FileIdHardwareType,
                evt.UpdateStep,
                evt.DeviceType,
                evt.DeviceId,
                evt.Command);
        }

        /// <summary>
        /// The id is narrowed to short and placed before the panel id, the reverse of most calls in
        /// this class.
        /// </summary>
        public void SetPlugOnOff(int panelId, int deviceId, bool isOn)
        {
            DatabaseConnector.ExecuteNonQuery("uspSetPlugOnOff", (short)deviceId, panelId, isOn);
        }

        /// <summary>
        /// Creates the plug with four false flags; the SetPlugOnOff and SetSmartPlug methods change
        /// its state later.
        /// </summary>
        public void InsertSmartPlug(int panelId, int deviceId)
        {
            DatabaseConnector.ExecuteNonQuery("uspInsertPlug", deviceId, panelId, false, false, false, false);
        }

        public void SetSmartPlugApplianceConnected(int panelId, int deviceId, bool isConnected)
        {
            DatabaseConnector.ExecuteNonQuery("uspSetSmartPlugApplianceConnected", deviceId, panelId, isConnected);
        }

        public void SetSmartPlugSurgeProtectorState(int panelId, int deviceId, bool isBlown)
        {
            DatabaseConnector.ExecuteNonQuery("uspSetSmartPlugSurgeOn", deviceId, panelId, isBlown);
        }

        /// <summary>
        /// The device type is passed as the enum value itself, not cast to a number.
        /// </summary>
        public void UpdateDeviceAddOrResetTime(int panelId, int deviceId, DeviceType deviceType)
        {
            DatabaseConnector.ExecuteNonQuery("uspState_SetDeviceAddedOrReset", panelId, deviceId, deviceType);
        }

        /// <summary>
        /// The RF level and panel time are forwarded with no range check in this method.
        /// </summary>
        public void UpdateDeviceRfLevel(int panelId, int deviceId, DeviceType deviceType, int deviceRfLevel, DateTime panelUpdateTime)
        {
            DatabaseConnector.ExecuteNonQuery("uspState_UpdateDeviceRfLevel", panelId, deviceId, deviceType, deviceRfLevel, panelUpdateTime);
        }



        /// <summary>
        /// Overload keyed only by panel id; the email overload below uses a different procedure.
        /// </summary>
        public void UpdateClient(int panelId)
        {
            DatabaseConnector.ExecuteNonQuery("uspClientsUpdatedByStateDataAccess", panelId);
        }

        /// <summary>
        /// resetLowBattery defaults to false and is forwarded as the last argument. The device
        /// fields are narrowed to byte and short.
        /// </summary>
        public void SetDeviceBatteryLevel(Device device, int panelId, int roleGroupId, byte batteryLevel, DateTime panelUpdateTime, bool resetLowBattery = false)
        {
            _logger.DebugMethodEntrance(nameof(SetDeviceBatteryLevel), panelId, device, panelUpdateTime);

            DatabaseConnector.ExecuteNonQuery("uspState_SetDeviceBatteryLevel",
                        panelId,
                        (byte)device.DeviceType,
                        (short)device.DeviceId,
                        batteryLevel,
                        roleGroupId,
                        panelUpdateTime,
                        resetLowBattery);

            _logger.DebugMethodExit(nameof(SetDeviceBatteryLevel), panelId, device, panelUpdateTime);

        }

        /// <summary>
        /// Same argument layout as SetDeviceBatteryLevel, with the low-battery flag in place of the
        /// level and no reset flag.
        /// </summary>
        public void SetDeviceLowBatteryState(Device device, int panelId, int roleGroupId, bool isLowBattery, DateTime panelUpdateTime)
    {
        _logger.DebugMethodEntrance(nameof(SetDeviceLowBatteryState), panelId, device, panelUpdateTime);


        DatabaseConnector.ExecuteNonQuery("uspState_SetDeviceLowBatteryState",
                    panelId,
                    (byte)device.DeviceType,
                    (short)device.DeviceId,
                    isLowBattery,
                    roleGroupId,
                    panelUpdateTime);

            _logger.DebugMethodExit(nameof(SetDeviceLowBatteryState), panelId, device, panelUpdateTime);


        }

        /// <summary>
        /// The temperature is forwarded as a short, with the same device narrowing as the battery
        /// setters.
        /// </summary>
        public void SetDeviceTemperatureLevel(Device device, int panelId, int roleGroupId, short deviceTemperatureLevel, DateTime panelUpdateTime)
        {
            _logger.DebugMethodEntrance(nameof(SetDeviceTemperatureLevel), panelId, device, panelUpdateTime);

            DatabaseConnector.ExecuteNonQuery("uspState_SetDeviceTemperatureLevel",
                       panelId,
                       (byte)device.DeviceType,
                       (short)device.DeviceId,
                       deviceTemperatureLevel,
                       roleGroupId,
                       panelUpdateTime);

            _logger.DebugMethodExit(nameof(SetDeviceTemperatureLevel), panelId, device, panelUpdateTime);

        }

        /// <summary>
        /// Registers the email for the panel on the IQCloudServer channel, with null in the second
        /// slot. Only InvalidOperationException is caught and logged; any other exception reaches
        /// the caller.
        /// </summary>
        public void UpdateClient(string email, int? contorlPanelId)
        {
            try
            {
                _logger.DebugMethodEntrance(nameof(UpdateClient), email, contorlPanelId);
                
                DatabaseConnector.ExecuteNonQuery("uspClientsUpdate_Insert", contorlPanelId, null, (int)PanelCommunicationChannel.IQCloudServer, email);

            }
            catch (System.InvalidOperationException e)
            {               
                _logger.Error(e, "UpdateClients", email, contorlPanelId);
            }
        }

        public bool StateUpdatesAvailableForUser(int panelId, string email, DateTime lastSyncTime)
        {
            // ParseDbType turns the scalar into a nullable byte; updates count as available only
            // for a value above 0, so null or 0 gives false.
            byte? res = (byte?)((object)DatabaseConnector.ExecuteScalar("uspHasUpdate", panelId, email, lastSyncTime)).ParseDbType(DbType.Byte);
            return (res.HasValue && res.Value > 0);
        }

        public SystemStatus GetCurrentSystemState(int panelId, string email)
        {
            // Asks for the SystemSummary section. The data set is disposed when the using block
            // ends, after the row has been mapped.
            using (var dataSet = DatabaseConnector.ExecuteDataSet("uspGetSystemState", panelId, email, StateSections.SystemSummary, null))
            {
                var table = dataSet.Tables[0];

                // No table rows gives null, so callers must handle a missing state.
                if (table?.Rows is not null && table.Rows.Count > 0)
                {
                    var row = table.Rows[0];

                    return GetPanelStatusFromDataRow(row, panelId);
                }
            }

            return null;
        }

        /// <summary>
        /// Column names in the system-state row for the security alarm. The other alarm kinds keep
        /// their names as local constants in GetPanelStatusFromDataRow.
        /// </summary>
        private const string SecurityAlarmChangedOn = "Security_Alarm_Changed_On";
        private const string SecurityAlarmDeviceType = "Security_Alarm_Changing_Device_Type";
        private const string SecurityAlarmDeviceId = "Security_Alarm_Changing_Device_Id";
        /// <summary>
        /// Reads one alarm group per kind from the row, each adding an entry only when its flag is
        /// set. It then picks the highest-ranked entry as the reported alarm and derives arm,
        /// partition, battery and link fields. Missing values fall back to defaults through
        /// ParseDbType and ??.
        /// </summary>
        public SystemStatus GetPanelStatusFromDataRow(DataRow data, int panelId)
        {
            var res = new SystemStatus();
            var anyAlarmOn = false;
            var alarmStates = new List<AlarmStateComparable>();
            // A missing flag becomes false through ??, which counts as no alarm.
            var hasSecurityAlarm = (bool?)data["Has_Security_Alarm"].ParseDbType(DbType.Boolean) ?? false;
            AddAlarmStateAndDeviceDetailsIfUpdated(alarmStates, data, AlarmState.SecurityAlarm, SecurityAlarmChangedOn, hasSecurityAlarm, SecurityAlarmDeviceId, SecurityAlarmDeviceType, ref anyAlarmOn);


            const string panicAlarmChangedOn = "Panic_Alarm_Changed_On";
            const string panicAlarmDeviceType = "Panic_Alarm_Changing_Device_Type";
            const string panicAlarmDeviceId = "Panic_Alarm_Changing_Device_Id";
            var hasPanicAlarm = (bool?)data["Has_Panic_Alarm"].ParseDbType(DbType.Boolean) ?? false;
            AddAlarmStateAndDeviceDetailsIfUpdated(alarmStates, data, AlarmState.PanicAlarm, panicAlarmChangedOn, hasPanicAlarm, panicAlarmDeviceId, panicAlarmDeviceType, ref anyAlarmOn);


            const string waterLeakageChangedOn = "Water_Leakage_Alarm_Changed_On";
            const string waterLeakageAlarmType = "Water_Leakage_Alarm_Changing_Device_Type";
            const string waterLeakageAlarmId = "Water_Leakage_Alarm_Changing_Device_Id";
            var hasWaterLeakageAlarm = (bool?)data["Has_Water_Leakage_Alarm"].ParseDbType(DbType.Boolean) ?? false;
            AddAlarmStateAndDeviceDetailsIfUpdated(alarmStates, data, AlarmState.WaterLeakage, waterLeakageChangedOn, hasWaterLeakageAlarm, waterLeakageAlarmId, waterLeakageAlarmType, ref anyAlarmOn);


            const string fireAlarmChangedOn = "Fire_Alarm_Changed_On";
            const string fireAlarmDeviceType = "Fire_Alarm_Changing_Device_Type";
            const string fireAlarmDeviceId = "Fire_Alarm_Changing_Device_Id";
            var hasFireAlarm = (bool?)data["Has_Fire_Alarm"].ParseDbType(DbType.Boolean) ?? false;
            AddAlarmStateAndDeviceDetailsIfUpdated(alarmStates, data, AlarmState.FireAlarm, fireAlarmChangedOn, hasFireAlarm, fireAlarmDeviceId, fireAlarmDeviceType, ref anyAlarmOn);


            const string safetyAlarmChangedOn = "Safety_Alarm_Changed_On";
            const string safetyAlarmDeviceType = "Safety_Alarm_Changing_Device_Type";
            const string safetyAlarmDeviceId = "Safety_Alarm_Changing_Device_Id";
            var hasSafetyAlarm = (bool?)data["Has_Safety_Alarm"].ParseDbType(DbType.Boolean) ?? false;
            AddAlarmStateAndDeviceDetailsIfUpdated(alarmStates, data, AlarmState.SafetyAlarm, safetyAlarmChangedOn, hasSafetyAlarm, safetyAlarmDeviceId, safetyAlarmDeviceType, ref anyAlarmOn);


            const string otherAlarmChangedOn = "Other_Alarm_Changed_On";
            const string otherAlarmDeviceType = "Other_Alarm_Changing_Device_Type";
            const string otherAlarmDeviceId = "Other_Alarm_Changing_Device_Id";
            var hasOtherAlarm = (bool?)data["Has_Other_Alarm"].ParseDbType(DbType.Boolean) ?? false;
            AddAlarmStateAndDeviceDetailsIfUpdated(alarmStates, data, AlarmState.OtherAlarm, otherAlarmChangedOn, hasOtherAlarm, otherAlarmDeviceId, otherAlarmDeviceType, ref anyAlarmOn);

            // A missing arm state reads as 0, so the panel is treated as disarmed. The codes match
            // those written by SetControlPanelStatus.
            var armState = (int?)data["Arm_State"].ParseDbType(DbType.Int32) ?? 0;
            var isArmForced = armState == 2;
            var isArmDelayed = armState == 3;

            // Any nonzero code counts as armed, including 3, the exit-delay code.
            var isArmed = armState != 0;

            // anyAlarmOn is true only when at least one entry was added, so Max is never called on
            // an empty list. The winner is whichever entry AlarmStateComparable ranks highest.
            var maxNotification = anyAlarmOn ? alarmStates.Max() : null;

            if (maxNotification != null)
            {
                res.AlarmState = maxNotification.State;
                // Makes a second database query for the label of the device that raised the chosen
                // alarm.
                res.DeviceName = GetDeviceLabelByDeviceTypeAndId(panelId, maxNotification.DeviceId, maxNotification.DeviceType);
                res.AlarmStateTime = maxNotification.UpdateTime;
            }
            else
            {
                res.AlarmState = AlarmState.None;
            }

            // A missing reception level becomes 0.
            res.ReceptionLevel = (int?)data["Reception_Level"].ParseDbType(DbType.Int32) ?? default;
            res.ArmForcedState = isArmForced ? ArmForcedState.On : ArmForcedState.Off;
            res.ArmDelayedState = isArmDelayed ? ArmDelayedState.On : ArmDelayedState.Off;

            // A missing partition value becomes the enum default before ToFakeDevicePartition
            // converts it.
            var fullPartition = (Partition?)data["Armed_Partitions"].ParseDbType(DbType.Int32) ?? default;

            res.Partition = PartitionConverter.ToFakeDevicePartition(fullPartition);

            // Disarmed is kept when the panel is neither armed nor in exit delay. When it is armed or
            // delaying, no partition means Full and any partition means Partial.
            var armType = ArmType.Disarmed;

            if (res.Partition == Partition.None && (isArmed || isArmDelayed))
            {
                armType = ArmType.Full;
            }
            else if (res.Partition != Partition.None && (isArmed || isArmDelayed))
            {
                armType = ArmType.Partial;
            }

            res.ArmType = armType;

            var batteryLevel = (int?)data["Battery_Level"].ParseDbType(DbType.Int32) ?? 0;

            // Only defined enum values are copied, so an unknown number leaves PanelBatteryLevel
            // at whatever SystemStatus starts with.
            if (Enum.IsDefined(typeof(PanelBatteryLevel), batteryLevel))
            {
                res.PanelBatteryLevel = (PanelBatteryLevel)batteryLevel;
            }


            res.IsMainPowerConnected = (bool?)data["Is_Main_Power_Connected"].ParseDbType(DbType.Boolean) ?? default;
            res.IsSimCardReady = (bool?)data["IsSimCardReady"].ParseDbType(DbType.Boolean) ?? default;
            // The column is parsed as an int and then cast to the enum; null becomes the enum
            // default.
            res.CommunicationLink = (CommunicationMethodEnum?)(int?)data["CommunicationMethod"].ParseDbType(DbType.Int32) ?? default;
            return res;
        }

        /// <summary>
        /// Does nothing when the flag is false. Otherwise it sets alarmOn and never clears it, so
        /// one set flag keeps it true across all calls. A missing time becomes DateTime.MinValue,
        /// which places that entry first in time.
        /// </summary>
        private static void AddAlarmStateAndDeviceDetailsIfUpdated(List<AlarmStateComparable> alarmStates, DataRow row, AlarmState alarmState, string fieldName, bool updated, string deviceIdField, string deviceTypeField, ref bool alarmOn)
        {
            if (!updated)
            {
                return;
            }
            alarmOn = true;

            var alarmUpdateTime = (DateTime?)row[fieldName].ParseDbType(DbType.DateTime);
            // When the flag is set, the device type and id columns must hold values, because
            // casting a null result to these value types throws.
            var deviceType = (DeviceType)row[deviceTypeField].ParseDbType(DbType.Int32);
            var deviceId = (int)row[deviceIdField].ParseDbType(DbType.Int32);

            alarmStates.Add(new AlarmStateComparable(alarmState, alarmUpdateTime ?? DateTime.MinValue, deviceType, deviceId));
        }

        /// <summary>
        /// Returns the Text of the first row for the generic-language label, or an empty string
        /// when no row exists.
        /// </summary>
        private string GetDeviceLabelByDeviceTypeAndId(int panelId, int deviceId, DeviceType deviceType)
        {

            var label = string.Empty;
            using (var data = DatabaseConnector.ExecuteDataTable("uspGetDeviceLabel", panelId, deviceId, (byte)deviceType, (byte)LabelType.Label, (int)DeviceLanguage.Generic))
            {
                label = data.Rows.Count > 0 ? data.Rows[0]["Text"].ToString() : label;
            }
            return label;

        }

        /// <summary>
        /// ecopEvent must be an EcopDeviceDiagnosticInformationEvent. The as cast gives null for
        /// any other type, and the member reads below would then throw NullReferenceException.
        /// </summary>
        public void AddDeviceDiagnosticInformation(int panelId, ECOPEvent ecopEvent, DateTime eventTime)
        {
            var diagnosticInformationEvent = ecopEvent as EcopDeviceDiagnosticInformationEvent;

            // The sub-type is sent twice: as its string value and as the enum itself.
            DatabaseConnector.ExecuteNonQuery("uspTelemetry_AddDiagnosticInformation",
                panelId,
                diagnosticInformationEvent.DeviceSubType.GetStringValue(),
                diagnosticInformationEvent.DeviceSubType,
                diagnosticInformationEvent.DeviceId,
                diagnosticInformationEvent.Header.DeviceType,
                diagnosticInformationEvent.DiagnosticInformation,
                eventTime);
        }

        /// <summary>
        /// Maps each row with DevicesDiagnosticInformation.CreateFromDataRow; no rows gives an
        /// empty list.
        /// </summary>
        public List<DevicesDiagnosticInformation> GetDeviceDiagnosticInformation(DateTime fromDate, DateTime toDate, int panelId)
        {
            return
              DatabaseConnector.ExecuteDataTable("uspTelemetry_GetDiagnosticInformation", panelId, fromDate, toDate).Rows.Cast<DataRow>()
                  .Select(dataRow => DevicesDiagnosticInformation.CreateFromDataRow(dataRow)).ToList();
        }

        /// <summary>
        /// Reads ServerTime from the first row of the first table, so the procedure must return at
        /// least one row.
        /// </summary>
        public DateTime GetDbTime()
        {
            using (var dataSet = DatabaseConnector.ExecuteDataSet("uspGetDbServerTime"))
            {
                return (DateTime)dataSet.Tables[0].Rows[0]["ServerTime"].ParseDbType(DbType.DateTime);
            }
        }

        /// <summary>
        /// Nullable module and method values are forwarded as null when absent; the current method
        /// and the SIM flag are always sent.
        /// </summary>
        public void SetControlPanelNetworkStatus(int panelId, InstalledModulesEnum? installedModules, CommunicationMethodEnum? primaryCommunicationMethod, bool isSimCardReady, CommunicationMethodEnum currentCommunicationMethod, DateTime panelUpdateTime)
        {
            DatabaseConnector.ExecuteNonQuery("uspState_SetPanelNetworkStatus",
                    panelId,
                    installedModules,
                    primaryCommunicationMethod,
                    isSimCardReady,
                    currentCommunicationMethod,
                    panelUpdateTime);
        }


    }
}
