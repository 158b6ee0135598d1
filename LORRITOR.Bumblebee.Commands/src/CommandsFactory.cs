/*
 * Builds outgoing panel and server commands through one factory object that keeps no state between
 * calls. Three methods construct a command directly: the SMS notification, which runs its argument
 * validation before it is handed back, and the text and key-fob commands, which pass their
 * arguments to the command constructors in a different order. Every other method is a virtual stub
 * that throws NotSupportedException. A caller holding a plain CommandsFactory therefore gets a
 * command only from those three methods and from whatever a derived factory overrides. Each
 * concrete method creates a new command on every call.
 */
using System;
using LORRITOR.Bumblebee.Commands.NonProtocolCommands;
using LORRITOR.Bumblebee.Commands.NonProtocolCommands.ServerCommands;
using LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Events.ECOP.Protocol.Enums;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Enums;

namespace LORRITOR.Bumblebee.Commands
{

    /// <summary>
    /// The class is not abstract, so it can be created directly. SMSNotificationCommand is its only
    /// non-virtual method, so a derived factory cannot change how that command is built, while
    /// every other method can be replaced by an override.
    /// </summary>
    public class CommandsFactory
    {
        /// <summary>
        /// The message string goes straight into the command; any check on it happens inside
        /// ValidateArguments, not in this method.
        /// </summary>
        public Command SMSNotificationCommand(string message)
        {
            var result = new SMSNotificationCommand(message);
            // Validation runs after the command exists and before the caller sees it, so anything
            // ValidateArguments throws reaches the caller instead of a command. Only this factory
            // method validates; the text and key-fob commands are returned without such a call.
            result.ValidateArguments();
            return result;
        }

        /// <summary>
        /// userId and messageId are optional: when omitted they are 0 and the default Guid. The
        /// factory takes the text and code before the ids, but the constructor expects panelId,
        /// messageId, userId, commandText, commandCode, so keep both orders in mind when adding
        /// parameters.
        /// </summary>
        public virtual Command SendTextCommand(int panelId, string commandText, string commandCode, int userId = 0, Guid messageId = default(Guid))
        {
            // Example: SendTextCommand(7, "STATUS", "C1") builds new SendTextCommand(7, default
            // Guid, 0, "STATUS", "C1").
            return new SendTextCommand(panelId, messageId,  userId, commandText, commandCode);
        }

        /// <summary>
        /// Unlike SendTextCommand, no argument is optional here and messageId comes first.
        /// </summary>
        public virtual Command AddKeyFob(Guid messageId, int panelId, int masterId, int relatedUserId)
        {
            // messageId and panelId swap places on the way to the constructor: AddKeyFob(id, 5, 1,
            // 9) becomes new AddKeyFobDeviceCommand(5, id, 1, 9), with masterId 1 and
            // relatedUserId 9 kept in order.
            return new AddKeyFobDeviceCommand(panelId, messageId, masterId, relatedUserId);
        }

        /// <summary>
        /// A command that a protocol does not offer throws NotSupportedException; each protocol factory overrides what it offers.
        /// </summary>
        public virtual Command Arm(int panelId, int userId = 0, string accessCode = null, string commmanId = "000", Guid messageId = new Guid()) => throw new NotSupportedException();
        /// <summary>
        /// Default values on these virtual methods are fixed at compile time from the declaration
        /// the call binds to. A caller typed as CommandsFactory therefore gets commmanId "000" and
        /// the default Guid even when an override declares other defaults.
        /// </summary>
        public virtual Command ForceArm(int panelId, int userId = 0, string accessCode = null, int partition = 0, string commmanId = "000", Guid messageId = new Guid()) => throw new NotSupportedException();
        /// <summary>
        /// PartArm and ForcePartArm take two partition values: an int partition that defaults to 0
        /// and a DevicePartition that defaults to Perimeter. Arm has neither, while ForceArm has
        /// only the int.
        /// </summary>
        public virtual Command PartArm(int panelId, int partition = 0, DevicePartition ecopPartition = DevicePartition.Perimeter, int userId = 0, string accessCode = null, string commmanId = "000", Guid messageId = new Guid()) => throw new NotSupportedException();
        public virtual Command ForcePartArm(int panelId, int partition = 0, DevicePartition ecopPartition = DevicePartition.Perimeter, int userId = 0, string accessCode = null, string commmanId = "000", Guid messageId = new Guid()) => throw new NotSupportedException();
        /// <summary>
        /// PartDisarm and Disarm accept both a pinCode and an accessCode, and both are null when
        /// omitted.
        /// </summary>
        public virtual Command PartDisarm(int panelId, int partition = 0, int userId = 0, string pinCode = null, string accessCode = null, string commmanId = "000", Guid messageId = new Guid()) => throw new NotSupportedException();
        public virtual Command Disarm(int panelId, int userId = 0, string pinCode = null, string accessCode = null, string commmanId = "000", Guid messageId = new Guid()) => throw new NotSupportedException();
        /// <summary>
        /// From here to HaltRPC each command takes a required accessCode and no messageId at all,
        /// unlike the arm and disarm methods above, which take an optional trailing Guid.
        /// </summary>
        public virtual Command PerimeterArm(int panelId, string accessCode, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command EnterIPListening(int panelId, string accessCode, int listeningTime, ListenerType listeningProtocol, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command PhotoVideoAlarm(int panelId, string accessCode, string filename, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command BypassZone(int panelId, string accessCode, int hours, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command UnbypassZone(int panelId, string accessCode, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command InactivityAndChime(int panelId, string accessCode, int deviceId, OnOffType inactivityState, OnOffType chimeState, OnOffType controlState, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command PhotoVideoRequestStoredFileFromDevice(int panelId, string accessCode, int deviceId, int lastVideoIndex, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command PhotoVideoUserRequest(int panelId, string accessCode, int deviceId, int userId = 0, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command PhotoVideoUserRequestByPictureId(int panelId, string accessCode, string pictureId, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command PhotoVideoRequestCPA(int panelId, string accessCode, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        /// <summary>
        /// Devices are passed as four fixed int parameters rather than as a collection, together
        /// with one request type.
        /// </summary>
        public virtual Command PhotoVideoMultipleDeviceRequest(int panelId, string accessCode, PhotoVideoRequestType requestType, int deviceId1, int deviceId2, int deviceId3, int deviceId4, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command PhotoVideoGetRecentDetectors(int panelId, string accessCode, string commmanId = "000") => throw new NotSupportedException();
        /// <summary>
        /// The X10, RF output and door-lock status methods share one parameter list: an
        /// OnOffActivateType status, an OffOnType response and a device id.
        /// </summary>
        public virtual Command ChangeX10DeviceStatus(int panelId, string accessCode, OnOffActivateType status, OffOnType response, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command ChangeRFOutputDeviceStatus(int panelId, string accessCode, OnOffActivateType status, OffOnType response, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command ChangeDoorLockDeviceStatus(int panelId, string accessCode, OnOffActivateType status, OffOnType response, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command GetDoorLockDeviceStatus(int panelId, string accessCode, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command GetRFDeviceStatus(int panelId, string accessCode, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command PerimeterDeviceVoice(int panelId, string accessCode, ChangeStatusType changeStatusType, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command PerimeterDeviceFlash(int panelId, string accessCode, ChangeStatusType changeStatusType, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command ChangeCallButtonStatus(int panelId, string accessCode, CallButtonType callButtonType, CallButtonLEDStatus callButtunLedStatus, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command ChangeLEDStatus(int panelId, string accessCode, CallStationLEDStatus callStationLedStatus, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command InactivityTimeConfiguration(int panelId, string accessCode, int timeInMinutes, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command GetPanelStatus(int panelId, string accessCode, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command GetCommunicationStatus(int panelId, string accessCode, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command GetInactivityStatus(int panelId, string accessCode, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command StopSirens(int panelId, string accessCode, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command ApproveInstallation(int panelId, string accessCode, int icoCode, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command ChangeTransmissionProtocol(int panelId, string accessCode, PanelStatus panelStatus, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command GetICOCode(int panelId, string accessCode, string commmanId = "000") => throw new NotSupportedException();
        /// <summary>
        /// The access code parameter is spelled accesCode here, so a caller that passes it by name
        /// must use that spelling.
        /// </summary>
        public virtual Command GetICI(int panelId, string accesCode, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command ResetSystem(int panelId, string accessCode, string commmanId = "000") => throw new NotSupportedException();
        public virtual Command HaltRPC(int panelId, string accessCode, string commmanId = "000") => throw new NotSupportedException();
        /// <summary>
        /// AckCommand takes no access code. Its messageNumber is a string and ack a bool, the same
        /// types the SYSANO header constructor uses for its own values of those names.
        /// </summary>
        public virtual Command AckCommand(int panelId, string messageNumber, bool ack, string extraCommandText) => throw new NotSupportedException();
        /// <summary>
        /// From here through AtlasTestMessage the trailing identifier is spelled commandId rather
        /// than commmanId, which matters to callers that pass it by name.
        /// </summary>
        public virtual Command PhotoVideoRound(int panelId, string accessCode, int deviceId, string commandId = "000") => throw new NotSupportedException();
        public virtual Command AllianceCall(int panelId, string accessCode, ActionType action, int alliance1, int alliance2, string commandId = "000") => throw new NotSupportedException();
        public virtual Command DtmfCode(int panelId, string accessCode, DTMFCodeActionType action, int dtmfCode, string commandId = "000") => throw new NotSupportedException();
        public virtual Command NumberOfDevices(int panelId, string accessCode, GetNumberOfDevicesType action, string commandId = "000") => throw new NotSupportedException();
        public virtual Command JammingFeature(int panelId, string accessCode, JammingFeatureStateType action, string commandId = "000") => throw new NotSupportedException();
        /// <summary>
        /// All entry, exit, siren, beep and delay settings are plain ints, and no range is checked
        /// at this level.
        /// </summary>
        public virtual Command ProgramPanelConfiguration(int panelId, string accessCode, ActionType action, int newPanelId, int fullArmEntryTime, int partPerimeterArmEntryTime, int fullArmExitTime, int partPerimeterArmExitTime, int sirenVolume, int sirenTime, int beepVolume, ReportFaultType faultType, int timeOfDelay, string commandId = "000") => throw new NotSupportedException();
        /// <summary>
        /// simNumber is a long rather than an int, so values above int.MaxValue (2,147,483,647)
        /// fit.
        /// </summary>
        public virtual Command ProgramSIMNumber(int panelId, string accessCode, long simNumber, string commandId = "000") => throw new NotSupportedException();
        public virtual Command ProgramScenario(int panelId, string accessCode, string transmissionScenario, PhotoVideoTransmissionType photoVideoTransmissionType, string commandId = "000") => throw new NotSupportedException();
        public virtual Command ProgramKeys(int panelId, string accessCode, ActionType action, UserKeysDeviceType keysDeviceType, int deviceId, int keyNumber, ActivateDeviceType activateDeviceType, int deviceToActivateId, string commandId = "000") => throw new NotSupportedException();
        public virtual Command ProgramUserDevices(int panelId, string accessCode, ProgramActionType programActionType, UserDeviceType userDeviceType, int userId, int deviceId, string serialNumber, TagReaderType tagReaderType, string commandId = "000") => throw new NotSupportedException();
        public virtual Command ProgramIntrusionDevice(int panelId, string accessCode, ProgramActionType action, IntrusionDeviceType intrusionDeviceType, ProgramIntrusionDeviceType programIntrusionDeviceType, ProgramFullArmType fullArmType, ProgramPartArmType partArmType, ProgramPerimeterArmType perimeterArmType, int deviceId, string serialNumber, string commandId = "000") => throw new NotSupportedException();
        public virtual Command ProgramInformationTags(int panelId, string accessCode, ProgramActionType action, int tagId, int userId, string serialNumber, string commandId = "000") => throw new NotSupportedException();
        public virtual Command ProgramTamper(int panelId, string accessCode, TamperConfigurationType tamperConfiguration, string commandId = "000") => throw new NotSupportedException();
        public virtual Command ProgramJammingDetection(int panelId, string accessCode, JammingConfigurationType jammingConfiguration, string commandId = "000") => throw new NotSupportedException();
        public virtual Command HomeAutomationDevicesInformation(int panelId, string accessCode, ProgramActionType action, HomeDeviceType homeDeviceType, int deviceId, string serialNumber, HomeDeviceActionType homeDeviceActionType, int pulseDuration, string commandId = "000") => throw new NotSupportedException();
        public virtual Command CentralCallIncomingInformation(int panelId, string accessCode, ProgramActionType action, int number, int phoneNumber, string commandId = "000") => throw new NotSupportedException();
        public virtual Command CentralCallOutcomingInformation(int panelId, string accessCode, ProgramActionType action, int number, int phoneNumber, string commandId = "000") => throw new NotSupportedException();
        public virtual Command CentralUserInformation(int panelId, string accessCode, ProgramActionType action, int userId, UserType userType, int tempAccessNumber, ControllerType controllerType, int code, int password, string commandId = "000") => throw new NotSupportedException();
        public virtual Command AtlasTestMessage(int panelId, string accessCode, int token, string commandId = "000") => throw new NotSupportedException();
        /// <summary>
        /// From here to RemovePanelFromBlackList the Guid messageId is a required first argument
        /// rather than an optional last one, and panelId follows it.
        /// </summary>
        public virtual Command PanelActivation(Guid messageId, int panelId, string serialNumber) => throw new NotSupportedException();
        public virtual Command PanelDeactivation(Guid messageId, int panelId) => throw new NotSupportedException();
        public virtual Command AbortRsuProcess(Guid messageId, int panelId) => throw new NotSupportedException();
        public virtual Command AddRFInputDevice(Guid messageId, int panelId, int masterId, RfInputDevice deviceType) => throw new NotSupportedException();
        /// <summary>
        /// This longer overload adds normally-open, pulse and universal-transmitter settings. Each
        /// overload is a separate virtual method, so overriding one leaves the other throwing.
        /// </summary>
        public virtual Command AddRFInputDevice(Guid messageId, int panelId, int masterId, RfInputDevice deviceType, bool isNormallyOpen, bool isPulseDevice, UniversalTransmitterDeviceType UTtype) => throw new NotSupportedException();
        public virtual Command AddRFOutputDevice(Guid messageId, int panelId, int masterId, RfOutputDeviceType deviceType, DevicePartition partitionId) => throw new NotSupportedException();
        public virtual Command AddSecurityDevice(Guid messageId, int panelId, int masterId, DevicePartition partitionId, DeviceSecurityMode securityMode, bool chime) => throw new NotSupportedException();
        /// <summary>
        /// As with AddRFInputDevice, this overload adds only the normally-open and pulse flags, and
        /// it has to be overridden on its own.
        /// </summary>
        public virtual Command AddSecurityDevice(Guid messageId, int panelId, int masterId, DevicePartition partitionId, DeviceSecurityMode securityMode, bool chime, bool isNormallyOpen, bool isPulseDevice) => throw new NotSupportedException();
        /// <summary>
        /// This has the same shape as AddSecurityDevice, with an explicit HardwareDevice type
        /// placed before the partition; it also has a short and a long overload.
        /// </summary>
        public virtual Command AddSecurityDeviceWithDeviceType(Guid messageId, int panelId, int masterId, HardwareDevice hardwareDeviceType, DevicePartition partitionId, DeviceSecurityMode securityMode, bool chime) => throw new NotSupportedException();
        public virtual Command AddSecurityDeviceWithDeviceType(Guid messageId, int panelId, int masterId, HardwareDevice hardwareDeviceType, DevicePartition partitionId, DeviceSecurityMode securityMode, bool chime, bool isNormallyOpen, bool isPulseDevice) => throw new NotSupportedException();
        /// <summary>
        /// ModifySecurityDevice adds the existing deviceId and a bypass flag to the
        /// AddSecurityDevice arguments.
        /// </summary>
        public virtual Command ModifySecurityDevice(Guid messageId, int panelId, int masterId, int deviceId, DevicePartition partitionId, DeviceSecurityMode securityMode, bool chime, bool bypass) => throw new NotSupportedException();
        public virtual Command ModifyTagReader(Guid messageId, int panelId, int userId, int tagReaderId, bool isBeepEnable, bool activateDoorlock, bool fullExitBeepsEnabled, bool isOutdoorMode, bool doorBellEnabled, bool loudSosEnabled, int doorlockId) => throw new NotSupportedException();
        public virtual Command AddSiren(Guid messageId, int panelId, int masterId) => throw new NotSupportedException();
        public virtual Command AddTag(Guid messageId, int panelId, int masterId, int associateUserId) => throw new NotSupportedException();
        public virtual Command AbortAddDevice(Guid messageId, int panelId, int masterId) => throw new NotSupportedException();
        public virtual Command RemoveDevice(Guid messageId, int panelId, int masterId, DeviceType type, int deviceId) => throw new NotSupportedException();
        /// <summary>
        /// accessHours is a byte, so it runs from 0 to 255. The two community values use types
        /// nested in UserCommand, and three DevicePartition values select zones.
        /// </summary>
        public virtual Command RegisterUser(Guid messageId, int panelId, int masterId, string pinCode, UserSecurityLevel securitylevel, byte accessHours, UserCommand.CommunityByte1 communityByte1, UserCommand.CommunityByte2 communityByte2, DevicePartition videoMonitoringZones, DevicePartition homeControlZones, DevicePartition restrictedDisarmZones) => throw new NotSupportedException();
        /// <summary>
        /// userId sits between messageId and panelId. Because userId, panelId and masterId are all
        /// ints, passing them in the wrong order by position still compiles.
        /// </summary>
        public virtual Command ModifyUser(Guid messageId, int userId, int panelId, int masterId, string pinCode, UserSecurityLevel securitylevel, byte accessHours, UserCommand.CommunityByte1 communityByte1, UserCommand.CommunityByte2 communityByte2, DevicePartition videoMonitoringZones, DevicePartition homeControlZones, DevicePartition restrictedDisarmZones) => throw new NotSupportedException();
        /// <summary>
        /// RemoveUser puts userId last, unlike ModifyUser.
        /// </summary>
        public virtual Command RemoveUser(Guid messageId, int panelId, int masterId, int userId) => throw new NotSupportedException();
        public virtual Command StartVideo(Guid messageId, int panelId, int userId, int ipdDeviceId) => throw new NotSupportedException();
        public virtual Command StopVideo(Guid messageId, int panelId, int userId, int ipdDeviceId) => throw new NotSupportedException();
        public virtual Command AlertCommunityUsers(Guid messageId, int panelId, int masterId) => throw new NotSupportedException();
        public virtual Command StopSiren(Guid messageId, int panelId, int userId) => throw new NotSupportedException();
        public virtual Command Panic(Guid messageId, int panelId, int userId) => throw new NotSupportedException();
        /// <summary>
        /// EraseFlash, VerifyCRC and Boot each take a DeviceTypeProcessor. WriteFrame instead
        /// carries a sequence number, a length and the byte array as separate arguments, so nothing
        /// at this level ties length to data.Length.
        /// </summary>
        public virtual Command EraseFlash(Guid messageId, int panelId, DeviceTypeProcessor processor) => throw new NotSupportedException();
        public virtual Command WriteFrame(Guid messageId, int panelId, int sequence, int length, byte[] data) => throw new NotSupportedException();
        /// <summary>
        /// The CRC travels as a string and the length as an int, alongside the processor type.
        /// </summary>
        public virtual Command VerifyCRC(Guid messageId, int panelId, DeviceTypeProcessor processor, string crc, int length) => throw new NotSupportedException();
        public virtual Command Boot(Guid messageId, int panelId, DeviceTypeProcessor processor) => throw new NotSupportedException();
        public virtual Command RemovePanelFromBlackList(Guid messageId, int panelId) => throw new NotSupportedException();
        /// <summary>
        /// From RefreshPanel onward panelId comes first and the Guid follows it. ResetPanel calls
        /// that Guid correlationId and PutScriptFile calls it id.
        /// </summary>
        public virtual Command RefreshPanel(int panelId, Guid messageId, int userId) => throw new NotSupportedException();
        public virtual Command ResetPanel(int panelId, Guid correlationId) => throw new NotSupportedException();
        public virtual Command ResetToFactory(int panelId, Guid messageId) => throw new NotSupportedException();
        public virtual Command GetReleaseVersion(int panelId, Guid messageId) => throw new NotSupportedException();
        public virtual Command PutScriptFile(int panelId, Guid id, string ftpIp, string userName, string password, string ftpPath, string fileSize, string seed) => throw new NotSupportedException();
        /// <summary>
        /// The longer overload adds retries, timeout and ftpPort before seed. The shorter one has
        /// none of these values, so each override decides how to fill them in.
        /// </summary>
        public virtual Command PutScriptFile(int panelId, Guid id, string ftpIp, string userName, string password, string ftpPath, string fileSize, int retries, int timeout, int ftpPort, string seed) => throw new NotSupportedException();
        /// <summary>
        /// sentBySms is a plain flag passed alongside the APN address, credentials and serial.
        /// </summary>
        public virtual Command SetPanelApn(int panelId, Guid messageId, string apnAddress, string userName, string password, string serial, bool sentBySms) => throw new NotSupportedException();
        /// <summary>
        /// There are two TestCommand overloads, one with no arguments and one with a panel id and a
        /// string, and each must be overridden separately.
        /// </summary>
        public virtual Command TestCommand() => throw new NotSupportedException();
        public virtual Command TestCommand(int panelId, string ecopn) => throw new NotSupportedException();
        /// <summary>
        /// The diagnostics commands go back to the commmanId spelling and take messageId as an
        /// optional last argument.
        /// </summary>
        public virtual Command DeviceDiagnosticsConfigurationCommand(int panelId, FamilyDeviceType deviceSubType, DiagnosticSettings logSettings, string logModule, int logSeverity, DiagnosticSettings telemetrySettings, int interval, int deviceId, int numberOfIntervals, string commmanId = "000", Guid messageId = new Guid()) => throw new NotSupportedException();
        public virtual Command DeviceDiagnosticsRetrievalCommand(int panelId, FamilyDeviceType deviceSubType, int deviceId, int informationTypeFlags, string commmanId = "000", Guid messageId = new Guid()) => throw new NotSupportedException();
        /// <summary>
        /// The rule commands carry protocolVersion, retryNumber and a packet position
        /// (currentPacket out of totalpackets) ahead of the rule data. ExecuteRuleCommand and
        /// UpdateRuleStatusCommand add an actionCode to what DeleteRuleCommand takes.
        /// </summary>
        public virtual Command DeleteRuleCommand(int panelId, int protocolVersion, int retryNumber, int totalpackets, int currentPacket, int ruleId, Guid messageId = new Guid()) => throw new NotSupportedException();
        public virtual Command ExecuteRuleCommand(int panelId, int protocolVersion, int retryNumber, int totalpackets, int currentPacket, int ruleId, int actionCode, Guid messageId = new Guid()) => throw new NotSupportedException();
        public virtual Command UpdateRuleStatusCommand(int panelId, int protocolVersion, int retryNumber, int totalpackets, int currentPacket, int ruleId, int actionCode, Guid messageId = new Guid()) => throw new NotSupportedException();
        /// <summary>
        /// The modify and add rule methods return BaseFragmentCommand and carry a string payload
        /// instead of a rule id. Note that the parameter is spelled totalPackets here but
        /// totalpackets above.
        /// </summary>
        public virtual BaseFragmentCommand ModifyRuleCommand(int panelId, int protocolVersion, int retryNumber, int totalPackets, int currentPacket, string payload, Guid messageId = new Guid()) => throw new NotSupportedException();
        public virtual BaseFragmentCommand AddRuleCommand(int panelId, int protocolVersion, int retryNumber, int totalPackets, int currentPacket, string payload, Guid messageId = new Guid()) => throw new NotSupportedException();
        /// <summary>
        /// This method returns the concrete command type. It takes the same packet fields as the
        /// rule commands, plus an Olson id, two offsets, a change date, an operation type and an
        /// origin.
        /// </summary>
        public virtual ModifyPanelTimeZoneDataCommand ModifyPanelTimeZoneDataCommand(int panelId, int protocolVersion, int retryNumber, int totalPackets, int currentPacket, int olsonId, int timeZoneOffset, int dayLightSaveOffset, DateTime changeDate, TimeZoneOperationType opertionType, TimeZoneCommandOriginType origin, Guid messageId = new Guid()) => throw new NotSupportedException();
        /// <summary>
        /// parametersCount travels separately from the payload string, so nothing at this level
        /// checks one against the other.
        /// </summary>
        public virtual Command SetPanelConfigurationsCommand(int panelId, int userId, int parametersCount, string payload, Guid messageId = new Guid()) => throw new NotSupportedException();
    }
}
