/*
 * Turns factory calls into TordaNix command objects. The caller's commmanId is used twice: as the
 * header's message number through CreateHeader, and as the input to GetCommandId. So one value
 * decides both the header numbering and the "#" service code. Subclasses supply the header, the id
 * mapping and every command declared abstract here. AckCommand alone passes an explicit message
 * number, ack flag, protocol type and extra text to the header.
 */
namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

/// <summary>
/// Base for the TordaNix command factories. Each concrete command is built here, given a header
/// and a command id, and validated before it is returned. A caller therefore gets either a command
/// that passed its checks or an ArgumentException, never a half-checked command.
/// </summary>
public abstract class TordaNixCommandsFactory : CommandsFactory
{
    /// <summary>
    /// Command methods pass only panelId and commmanId, so they always get the defaults: no ack,
    /// protocol "P" and empty extra text.
    /// </summary>
    protected abstract TordaNixCommandHeader CreateHeader(int panelId,
                                                          string messageNumber = "000",
                                                          bool ack = false,
                                                          string protocolType = "P",
                                                          string extraCommandText = "");

    /// <summary>
    /// Maps the caller's id to the value that ToPanelMessage writes after "#". Returning null
    /// leaves the "#" section out of the panel text.
    /// </summary>
    protected abstract string GetCommandId(string commmanId);

    /// <summary>
    /// Builds the arm command from the access code alone. An access code that fails the four-digit
    /// pattern is rejected here by ValidateArguments, not later when the text is produced.
    /// </summary>
    public override Command Arm(int panelId, int userId = 0, string accessCode = null, string commmanId = "000", Guid messageId = new Guid())
    {
        // The object initializer runs after the constructor, so Header and CommandId are both set
        // before ValidateArguments, which then checks the header as well.
        var result = new Commands.ArmCommands.TordaNixArm(accessCode) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// The listening time and protocol go straight to the command constructor. Any limits on them
    /// come from that command's validator attributes, checked by the call below.
    /// </summary>
    public override Command EnterIPListening(int panelId, string accessCode, int listeningTime, Common.Types.ListenerType listeningProtocol, string commmanId = "000")
    {
        var result = new Commands.SpecialCommands.TordaNixEnterIPListening(accessCode, listeningTime, listeningProtocol) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// Builds the disarm command from the access code. As in Arm, commmanId serves both as the
    /// header message number and as the source of the "#" code.
    /// </summary>
    public override Command Disarm(int panelId, int userId = 0, string pinCode = null, string accessCode = null, string commmanId = "000", Guid messageId = new Guid())
    {
        var result = new Commands.ArmCommands.TordaNixDisarm(accessCode) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// The partition, 0 when omitted, is handed to the command, whose own validators decide whether
    /// it is accepted.
    /// </summary>
    public override Command PartDisarm(int panelId, int partition = 0, int userId = 0, string pinCode = null, string accessCode = null, string commmanId = "000", Guid messageId = new Guid())
    {
        var result = new Commands.ArmCommands.TordaNixPartDisarm(accessCode, partition) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// Same pattern as PartDisarm: apart from the access code, the partition number is the only
    /// argument given to the arm command.
    /// </summary>
    public override Command PartArm(int panelId, int partition = 0, ElraRa.Infrastructure.Entites.DevicePartition ecopPartition = ElraRa.Infrastructure.Entites.DevicePartition.PartitionType1, int userId = 0, string accessCode = null, string commmanId = "000", Guid messageId = new Guid())
    {
        var result = new Commands.ArmCommands.TordaNixPartArm(accessCode, partition) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// Perimeter arming carries only the access code. The header and command id follow the shared
    /// pattern.
    /// </summary>
    public override Command PerimeterArm(int panelId, string accessCode, string commmanId = "000")
    {
        var result = new Commands.ArmCommands.TordaNixPerimeterArm(accessCode) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// The file name is passed to the command unchanged. Any checks on it come from that command's
    /// attributes during ValidateArguments.
    /// </summary>
    public override Command PhotoVideoAlarm(int panelId, string accessCode, string filename, string commmanId = "000")
    {
        var result = new Commands.PhotoVideo.TordaNixPhotoVideoAlarm(accessCode, filename) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// Every abstract override in this class takes a device id. Each concrete factory has to build
    /// these commands itself, because there is no default here.
    /// </summary>
    public abstract override Command BypassZone(int panelId, string accessCode, int hours, int deviceId, string commmanId = "000");

    /// <summary>
    /// Three on/off states and a device id must be turned into a command by the concrete factory.
    /// </summary>
    public abstract override Command InactivityAndChime(int panelId, string accessCode, int deviceId, Common.Types.OnOffType inactivityState, Common.Types.OnOffType chimeState, Common.Types.OnOffType controlState, string commmanId = "000");

    /// <summary>
    /// A stored-file request needs both a device id and the last video index. The implementing
    /// factory builds the command.
    /// </summary>
    public abstract override Command PhotoVideoRequestStoredFileFromDevice(int panelId, string accessCode, int deviceId, int lastVideoIndex, string commmanId = "000");

    /// <summary>
    /// userId defaults to 0. The concrete factory supplies the command.
    /// </summary>
    public abstract override Command PhotoVideoUserRequest(int panelId, string accessCode, int deviceId, int userId = 0, string commmanId = "000");

    /// <summary>
    /// Requests a picture by its id string rather than by device. The id reaches the command as
    /// given.
    /// </summary>
    public override Command PhotoVideoUserRequestByPictureId(int panelId, string accessCode, string pictureId, string commmanId = "000")
    {
        var result = new Commands.PhotoVideo.TordaNixPhotoVideoUserRequestByPictureId(accessCode, pictureId) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// Unlike the stored-file and user photo requests, this device-id request is built here.
    /// deviceId goes to the command, whose validators check it.
    /// </summary>
    public override Command PhotoVideoRequestCPA(int panelId, string accessCode, int deviceId, string commmanId = "000")
    {
        var result = new Commands.PhotoVideo.TordaNixPhotoVideoRequestCPA(accessCode, deviceId) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// All four device ids are passed in order along with the request type. Each is checked only by
    /// the command's own validator attributes.
    /// </summary>
    public override Command PhotoVideoMultipleDeviceRequest(int panelId, string accessCode, Common.Types.PhotoVideoRequestType requestType, int deviceId1, int deviceId2, int deviceId3, int deviceId4, string commmanId = "000")
    {
        var result = new Commands.PhotoVideo.TordaNixPhotoVideoMultipleDeviceRequest(accessCode, requestType, deviceId1, deviceId2, deviceId3, deviceId4) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// Asks for recent detectors using only the access code.
    /// </summary>
    public override Command PhotoVideoGetRecentDetectors(int panelId, string accessCode, string commmanId = "000")
    {
        var result = new Commands.PhotoVideo.TordaNixPhotoVideoGetRecentDetectors(accessCode) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// Abstract like BypassZone: a concrete factory turns the device id into its command.
    /// </summary>
    public abstract override Command UnbypassZone(int panelId, string accessCode, int deviceId, string commmanId = "000");

    /// <summary>
    /// The X10, RF output and door lock changes share one signature (new status, response flag,
    /// device id), and each concrete factory builds all three.
    /// </summary>
    public abstract override Command ChangeX10DeviceStatus(int panelId, string accessCode, Common.Types.OnOffActivateType status, Common.Types.OffOnType response, int deviceId, string commmanId = "000");

    public abstract override Command ChangeRFOutputDeviceStatus(int panelId, string accessCode, Common.Types.OnOffActivateType status, Common.Types.OffOnType response, int deviceId, string commmanId = "000");

    public abstract override Command ChangeDoorLockDeviceStatus(int panelId, string accessCode, Common.Types.OnOffActivateType status, Common.Types.OffOnType response, int deviceId, string commmanId = "000");

    /// <summary>
    /// The door lock and RF status queries take only a device id, and the concrete factory builds
    /// them.
    /// </summary>
    public abstract override Command GetDoorLockDeviceStatus(int panelId, string accessCode, int deviceId, string commmanId = "000");

    public abstract override Command GetRFDeviceStatus(int panelId, string accessCode, int deviceId, string commmanId = "000");

    /// <summary>
    /// The base perimeter flash command leaves DeviceId abstract and unformatted, and the SYSANO
    /// subclasses add its two-digit formatting. These two methods are where a concrete factory
    /// picks such a subclass.
    /// </summary>
    public abstract override Command PerimeterDeviceVoice(int panelId, string accessCode, Common.Types.ChangeStatusType changeStatusType, int deviceId, string commmanId = "000");

    public abstract override Command PerimeterDeviceFlash(int panelId, string accessCode, Common.Types.ChangeStatusType changeStatusType, int deviceId, string commmanId = "000");

    /// <summary>
    /// The button type and LED status are passed through unchanged. The configuration command's
    /// validators are the only checks applied to them.
    /// </summary>
    public override Command ChangeCallButtonStatus(int panelId, string accessCode, Common.Types.CallButtonType callButtonType, Common.Types.CallButtonLEDStatus callButtunLedStatus, string commmanId = "000")
    {
        var result = new Commands.Configuration.TordaNixChangeCallButtonStatus(accessCode, callButtonType, callButtunLedStatus) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// The call station LED status is the only argument after the access code.
    /// </summary>
    public override Command ChangeLEDStatus(int panelId, string accessCode, Common.Types.CallStationLEDStatus callStationLedStatus, string commmanId = "000")
    {
        var result = new Commands.Configuration.TordaNixChangeLEDStatus(accessCode, callStationLedStatus) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// The minutes value is forwarded unchanged. The command's validators decide what range is
    /// allowed.
    /// </summary>
    public override Command InactivityTimeConfiguration(int panelId, string accessCode, int timeInMinutes, string commmanId = "000")
    {
        var result = new Commands.Configuration.TordaNixInactivityTimeConfiguration(accessCode, timeInMinutes) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// Built from the access code alone, like the two status queries after it.
    /// </summary>
    public override Command GetPanelStatus(int panelId, string accessCode, string commmanId = "000")
    {
        var result = new Commands.StatusInformation.TordaNixGetPanelStatus(accessCode) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    public override Command GetCommunicationStatus(int panelId, string accessCode, string commmanId = "000")
    {
        var result = new Commands.StatusInformation.TordaNixGetCommunicationStatus(accessCode) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    public override Command GetInactivityStatus(int panelId, string accessCode, string commmanId = "000")
    {
        var result = new Commands.StatusInformation.TordaNixGetInactivityStatus(accessCode) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// Stops the sirens using no argument beyond the access code.
    /// </summary>
    public override Command StopSirens(int panelId, string accessCode, string commmanId = "000")
    {
        var result = new Commands.SpecialCommands.TordaNixStopSirens(accessCode) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// The ICO code is forwarded to the command, and its validators check it before the command is
    /// returned.
    /// </summary>
    public override Command ApproveInstallation(int panelId, string accessCode, int icoCode, string commmanId = "000")
    {
        var result = new Commands.SpecialCommands.TordaNixApproveInstallation(accessCode, icoCode) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// The requested PanelStatus value is passed to the command unchanged.
    /// </summary>
    public override Command ChangeTransmissionProtocol(int panelId, string accessCode, Common.Types.PanelStatus panelStatus, string commmanId = "000")
    {
        var result = new Commands.SpecialCommands.TordaNixChangeTransmissionProtocol(accessCode, panelStatus) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// Reads the ICO code, using no argument besides the access code.
    /// </summary>
    public override Command GetICOCode(int panelId, string accessCode, string commmanId = "000")
    {
        var result = new Commands.SpecialCommands.TordaNixGetICOCode(accessCode) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// accesCode plays the same role as accessCode elsewhere and is passed to the command as given.
    /// </summary>
    public override Command GetICI(int panelId, string accesCode, string commmanId = "000")
    {
        var result = new Commands.SpecialCommands.TordaNixGetICI(accesCode) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// CmsConnect and RemotePstnDisconnect are declared here without override, so every concrete
    /// factory must implement them as well.
    /// </summary>
    public abstract Command CmsConnect(int panelId, string accessCode, string address, int port, int timeout, string commmanId = "000");

    public abstract Command RemotePstnDisconnect(int panelId, string accessCode, int action, int time, string commmanId = "000");

    /// <summary>
    /// Resets the system; the command takes only the access code.
    /// </summary>
    public override Command ResetSystem(int panelId, string accessCode, string commmanId = "000")
    {
        var result = new Commands.SpecialCommands.TordaNixResetSystem(accessCode) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// Built like ResetSystem, from the access code alone.
    /// </summary>
    public override Command HaltRPC(int panelId, string accessCode, string commmanId = "000")
    {
        var result = new Commands.SpecialCommands.TordaNixHaltRPC(accessCode) { Header = CreateHeader(panelId, commmanId), CommandId = GetCommandId(commmanId) };
        result.ValidateArguments();
        return result;
    }

    /// <summary>
    /// The FTP members, and every abstract member after them down to SendCommandText, are declared
    /// here, and each concrete factory must provide them.
    /// </summary>
    public abstract Command FtpConfigure(int panelId, string accessCode, string address, int port, string username, string password, string commmanId = "000");

    public abstract Command FtpDownload(int panelId, string accessCode, string deviceType, string filePath, int batchIdentifier, string commmanId = "000");
    public abstract Command RequestMessageFromPanel(int panelId, string accessCode, int textMode, string phoneNumber, string messageText, string commmanId = "000");
    public abstract Command ConfigureOutOfHomeAlertSettings(int panelId, string accessCode, int minutes, string commandId = "000");
    public abstract Command ConfigureEventsLogShipment(int panelId, string accessCode, bool enableEventsLogShipment, TimeSpan periodicInterval, string commandId = "000");
    public abstract Command SendEventsLog(int panelId, string accessCode, string commandId = "000");
    public abstract Command GsmReceptionTestStart(int panelId, string accessCode, uint sequenceId, int numberOfSamples, string commanId = "000");
    public abstract Command InstallationTestModeStart(int panelId, string accessCode, bool technicalVoiceAnnouncementsEnabled, int testModeTimeLimitMinutes, int technicalInformationEventsIntervalMinutes, int activityFilesIntervalMinutes, string commanId = "000");
    public abstract Command InstallationTestModeEnd(int panelId, string accessCode, string commanId = "000");
    public abstract Command ActivitySensorTestStart(int panelId, string accessCode, uint testSequenceId, int deviceId, int testTimeOut, string commanId = "000");
    /// <summary>
    /// Takes the time zone details as separate values, including the operation type and origin. How
    /// they are encoded is left to the implementing factory.
    /// </summary>
    public abstract Command TimeZoneSet(int panelId, string accessCode, int olsonId, int timeZoneOffset, int dayLightSaveOffset, DateTime changeDate, ElraRa.Infrastructure.Enums.TimeZoneOperationType opertionType, ElraRa.Infrastructure.Enums.TimeZoneCommandOriginType origin, int panelTimeZoneChangeInterval, string commanId = "000");
    public abstract Command DataSynchronisationCommand(int panelAccount, string accessCode, string commanId = "000");
    public abstract Command SendEventsLogFileCommand(int panelAccount, string accessCode, string commanId = "000");

    public abstract Command ControlLockDeviceStatusCommand(int panelId, string accessCode, int deviceId, int commandState, uint sequenceId, string commanId = "000");

    /// <summary>
    /// Unlike the other members, the caller supplies both the command code and the command text as
    /// strings.
    /// </summary>
    public abstract Command SendCommandText(int panelId, string accessCode, string commandCode, string commandText, string commanId = "000");

    /// <summary>
    /// Builds an acknowledgement for a received message. The header carries the message number, the
    /// ack flag, the protocol type and the extra text, and CommandId is not assigned here.
    /// </summary>
    public override Command AckCommand(int panelId, string messageNumber, bool ack, string extraCommandText)
    {
        // The protocol type is Z when the extra text is null, empty or whitespace only, such as ""
        // or "  ". Otherwise it is M, for example for "OK".
        var protocolType = string.IsNullOrWhiteSpace(extraCommandText) ? "Z" : "M";
        var result = new Commands.Ack.TordaNixAckCommand()
        {
            Header = CreateHeader(panelId, messageNumber, ack, protocolType, extraCommandText)
        };
        // Because the initializer has already set the header, this validation checks it as well.
        result.ValidateArguments();
        return result;

    }

    /// <summary>
    /// Takes a device type and a device number. The concrete factory decides which command class is
    /// built.
    /// </summary>
    public abstract Command ResetDeviceCommand(int panelAccount, string accessCode, int deviceType, int deviceNumber, string commanId = "000");
}
