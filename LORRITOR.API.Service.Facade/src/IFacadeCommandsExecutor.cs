/*
 * Declares the operations callers ask of panels through the facade. Most commands return a
 * StatusResult and take a CommunicationChannelType and a phone number; the user-facing ones take
 * email, password, pin code and panel id first, with the phone type after them. The order of
 * channel and phone number is not the same in every member, so check each signature.
 * AdlPanelHandler shows the flow for a back-office command: GetPanelPreferedSendingMethod supplies
 * the channel and phone number, the command is sent with them, and the result's Response decides
 * the outcome.
 */
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Enums;

namespace LORRITOR.API.Service.Facade
{
    /// <summary>
    /// The facade as its callers reach it: user commands (credentials checked), back-office commands, and data calls.
    /// </summary>
    public interface IFacadeCommandsExecutor
    {
        /// <summary>
        /// Takes only the user's credentials and phone type, with no panel id, and answers with a
        /// ServersResult instead of a status.
        /// </summary>
        ServersResult ValidateCredentials(string email, string password, string pinCode, string phoneType);

        /// <summary>
        /// Returns the channel for reaching the panel and gives a phone number through the out
        /// parameter; AdlPanelHandler passes both unchanged to PanelTimeZoneSet.
        /// </summary>
        CommunicationChannelType GetPanelPreferedSendingMethod(int panelId, out string phoneNumber);

        /// <summary>
        /// Answers with a bool and gives the CommandMessageId through the out parameter; the user
        /// and phone type are passed as strings.
        /// </summary>
        bool GetNewMessageCode(int panelId, string userId, string phoneTypeId, out CommandMessageId commandMessageId);

        /// <summary>
        /// Bypass takes a duration in hours besides the device id; UnbypassZone below takes the
        /// device id alone.
        /// </summary>
        StatusResult BypassZone(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int hours, int deviceId);

        StatusResult UnbypassZone(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId);

        /// <summary>
        /// Takes a call-station LED status and no device id.
        /// </summary>
        StatusResult CallCMS(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.CallStationLEDStatus callStationLedStatus);

        /// <summary>
        /// Back-office pair with no credentials: SendEventsLog puts the phone number before the
        /// channel; ConfigureEventsLogShipment adds an on/off flag and a TimeSpan interval.
        /// </summary>
        StatusResult SendEventsLog(int panelId, string phoneNumber, CommunicationChannelType communicationChannelType);

        StatusResult ConfigureEventsLogShipment(int panelId, string phoneNumber, CommunicationChannelType communicationChannelType, bool enableEventsLogShipment, TimeSpan periodicInterval);

        /// <summary>
        /// ActivateHomeAutomationDevice, ChangeRFOutputDeviceStatus and ActivateDoorLockDevice
        /// share one signature: device id, an on/off/activate status and an off/on response value.
        /// </summary>
        StatusResult ActivateHomeAutomationDevice(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId, Bumblebee.Common.Types.OnOffActivateType status, Bumblebee.Common.Types.OffOnType response);

        StatusResult ChangeRFOutputDeviceStatus(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId, Bumblebee.Common.Types.OnOffActivateType status, Bumblebee.Common.Types.OffOnType response);

        StatusResult ActivateDoorLockDevice(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId, Bumblebee.Common.Types.OnOffActivateType status, Bumblebee.Common.Types.OffOnType response);

        /// <summary>
        /// StopSirens and ResetSystem take nothing beyond the caller, panel, phone type, channel
        /// and phone number.
        /// </summary>
        StatusResult StopSirens(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber);

        StatusResult ResetSystem(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber);

        /// <summary>
        /// Takes a listening time as an int and a listener protocol type.
        /// </summary>
        StatusResult EntryInIPListening(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int listeningTime, Bumblebee.Common.Types.ListenerType listeningProtocol);

        /// <summary>
        /// QueryRFOutputDevice and QueryDoorLockDevice add only the device id to the common
        /// parameters.
        /// </summary>
        StatusResult QueryRFOutputDevice(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId);

        StatusResult QueryDoorLockDevice(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId);

        StatusResult ChangeToOperationalMode(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId);

        /// <summary>
        /// TurnPerimetralFlash and TurnPerimetralVoice both take a device id and a
        /// ChangeStatusType.
        /// </summary>
        StatusResult TurnPerimetralFlash(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId, Bumblebee.Common.Types.ChangeStatusType changeStatusType);

        StatusResult TurnPerimetralVoice(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId, Bumblebee.Common.Types.ChangeStatusType changeStatusType);

        StatusResult RequestSecurityVideo(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId);

        /// <summary>
        /// Takes exactly the parameters ResetSystem takes, so callers choose between the two by
        /// name, not by arguments.
        /// </summary>
        StatusResult TordaNixResetSystem(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber);

        StatusResult PhotoVideoRound(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int deviceId);

        /// <summary>
        /// Takes an action and two alliance numbers as ints.
        /// </summary>
        StatusResult AllianceCall(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ActionType action, int alliance1, int alliance2);

        /// <summary>
        /// Takes a DTMF action and one int parameter; GetPanelDtmfCode further down reads a panel's
        /// code as a string with no credentials.
        /// </summary>
        StatusResult DtmfCode(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.DTMFCodeActionType action, int dtmfCodeParameter);

        /// <summary>
        /// Returns a StatusResult like the commands, not an int count.
        /// </summary>
        StatusResult NumberOfDevices(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.GetNumberOfDevicesType action);

        StatusResult JammingFeature(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.JammingFeatureStateType action);

        /// <summary>
        /// Carries the whole panel setup in one call: a new panel id, entry and exit times for full
        /// arm and for part/perimeter arm, siren and beep volumes, siren time, a fault type and a
        /// delay time.
        /// </summary>
        StatusResult ProgramPanelConfiguration(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ActionType action, int newPanelId, int fullArmEntryTime, int partPerimeterArmEntryTime, int fullArmExitTime, int partPerimeterArmExitTime, int sirenVolume, int sirenTime, int beepVolume, Bumblebee.Common.Types.ReportFaultType faultType, int timeOfDelay);

        /// <summary>
        /// Names the device by both id and serial number string, with its type and its behaviour in
        /// full, part and perimeter arm.
        /// </summary>
        StatusResult ProgramIntrusionDevice(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ProgramActionType action, Bumblebee.Common.Types.IntrusionDeviceType intrusionDeviceType, Bumblebee.Common.Types.ProgramIntrusionDeviceType programIntrusionDeviceType, Bumblebee.Common.Types.ProgramFullArmType fullArmType, Bumblebee.Common.Types.ProgramPartArmType partArmType, Bumblebee.Common.Types.ProgramPerimeterArmType perimeterArmType, int deviceId, string serialNumber);

        /// <summary>
        /// Again a device id and a serial number, plus a user device type and a tag reader type.
        /// </summary>
        StatusResult ProgramUserDevices(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ProgramActionType programActionType, Bumblebee.Common.Types.UserDeviceType userDeviceType, int deviceId, string serialNumber, Bumblebee.Common.Types.TagReaderType tagReaderType);

        /// <summary>
        /// Adds a home device action type and an int pulse duration to the device id and serial
        /// number.
        /// </summary>
        StatusResult HomeAutomationDevicesInformation(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ProgramActionType action, Bumblebee.Common.Types.HomeDeviceType homeDeviceType, int deviceId, string serialNumber, Bumblebee.Common.Types.HomeDeviceActionType homeDeviceActionType, int pulseDuration);

        /// <summary>
        /// passwordParameter is an int for the central user and is separate from the caller's
        /// password string; the user id, user type, temporary access number and controller type
        /// come with it.
        /// </summary>
        StatusResult CentralUserInformation(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ProgramActionType action, int userIdParameter, Bumblebee.Common.Types.UserType userType, int tempAccessNumber, Bumblebee.Common.Types.ControllerType controllerType, int passwordParameter);

        /// <summary>
        /// CentralCallIncomingInformation and CentralCallOutcomingInformation share one signature:
        /// an entry number and a phone number passed as an int, unlike the string phoneNumber used
        /// to reach the panel.
        /// </summary>
        StatusResult CentralCallIncomingInformation(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ProgramActionType action, int number, int phoneNumberParameter);

        StatusResult CentralCallOutcomingInformation(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ProgramActionType action, int number, int phoneNumberParameter);

        /// <summary>
        /// Takes a tag id and its serial number.
        /// </summary>
        StatusResult ProgramInformationTags(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ProgramActionType action, int tagId, string serialNumber);

        /// <summary>
        /// Names a key device and key number, and the device the key activates by type and id.
        /// </summary>
        StatusResult ProgramKeys(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.ActionType action, Bumblebee.Common.Types.UserKeysDeviceType keysDeviceType, int deviceId, int keyNumber, Bumblebee.Common.Types.ActivateDeviceType activateDeviceType, int deviceToActivateId);

        /// <summary>
        /// Takes a transmission scenario as a string and a photo/video transmission type.
        /// </summary>
        StatusResult ProgramScenario(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, string transmissionScenario, Bumblebee.Common.Types.PhotoVideoTransmissionType photoVideoTransmissionType);

        StatusResult ProgramTamper(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.TamperConfigurationType tamperConfiguration);

        StatusResult ProgramJammingDetection(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, Bumblebee.Common.Types.JammingConfigurationType jammingConfiguration);

        /// <summary>
        /// The SIM number is a long, not a string like the phone numbers.
        /// </summary>
        StatusResult ProgramSIMNumber(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, long simNumber);

        StatusResult HaltRPC(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber);

        /// <summary>
        /// Carries one int token.
        /// </summary>
        StatusResult AtlasTestMessage(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int token);

        /// <summary>
        /// SendVideo names the file by a filename string; VideoUserRequestByPictureId below names
        /// it by a picture id string.
        /// </summary>
        StatusResult SendVideo(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, string filename);

        StatusResult VideoUserRequestByPictureId(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, string pictureId);

        /// <summary>
        /// Partition comes before the channel and phone number here, and isForced is a string, not
        /// a bool.
        /// </summary>
        StatusResult Arm(string email, string password, string pinCode, int panelId, string phoneType, string partition, CommunicationChannelType communicationChannelType, string phoneNumber, string isForced);

        /// <summary>
        /// Panel lookups that take only the panel id: the DTMF code as a string, and the protocol
        /// as a ProtocolType.
        /// </summary>
        string GetPanelDtmfCode(int panelId);

        ProtocolType GetPanelProtocolCode(int panelId);

        /// <summary>
        /// Partition comes last here, after the phone number, unlike Arm.
        /// </summary>
        StatusResult Disarm(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, string partition);

        /// <summary>
        /// The camera id is a string and, like partition in Arm, sits before the channel.
        /// </summary>
        StatusResult TakeVideo(string email, string password, string pinCode, int panelId, string phoneType, string cameraId, CommunicationChannelType communicationChannelType, string phoneNumber);

        /// <summary>
        /// Two overloads: one names the user by credentials, the other by user id; both return a
        /// BooleanResult.
        /// </summary>
        BooleanResult SetPushToken(string email, string password, string pinCode, string pushToken, string phoneType);

        BooleanResult SetPushToken(int userId, string pushToken, string phoneType);

        /// <summary>
        /// Gives the token and phone type through out parameters; the phone type is an int here but
        /// a string in SetPushToken.
        /// </summary>
        bool GetPushToken(int userId, out string pushToken, out int phoneType);

        StatusResult GetSystemStatus(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber);

        /// <summary>
        /// Takes a command code and message as strings for a panel and answers with a bool; it
        /// needs no credentials or channel.
        /// </summary>
        bool SetCommandResult(int panelId, string commandCode, string commandMessage);

        /// <summary>
        /// Takes no parameters; the value and response code come back in a DateTimeResult.
        /// </summary>
        DateTimeResult GetServerTime();

        /// <summary>
        /// GetCameras and GetDevices take credentials and panel but no channel or phone number;
        /// GetDevices adds a device type as an int.
        /// </summary>
        DevicesResult GetCameras(string email, string password, string pinCode, int panelId, string phoneType);

        DevicesResult GetDevices(string email, string password, string pinCode, int panelId, string phoneType, int deviceType);

        /// <summary>
        /// Takes address, port and timeout with channel and phone number; an overload further down
        /// takes the same values without them.
        /// </summary>
        StatusResult PanelSessionStart(int panelId, string address, int port, int timeout, CommunicationChannelType communicationChannelType, string phoneNumber);

        /// <summary>
        /// The password here is the FTP login's, passed with address, port and user name, not a
        /// user's sign-in password.
        /// </summary>
        StatusResult PanelFtpConfigure(int panelId, string address, int port, string username, string password, CommunicationChannelType communicationChannelType, string phoneNumber);

        /// <summary>
        /// Takes a device type as a string, a file path and an int batch identifier.
        /// </summary>
        StatusResult PanelFtpDownload(int panelId, string deviceType, string filePath, int batchIdentifier, CommunicationChannelType communicationChannelType, string phoneNumber);

        /// <summary>
        /// Action and time are plain ints.
        /// </summary>
        StatusResult RemotePstnDisconnect(string email, string password, string pinCode, int panelId, string phoneType, CommunicationChannelType communicationChannelType, string phoneNumber, int action, int time);

        /// <summary>
        /// Takes the alert minutes with channel and phone number, unlike SendOutOfHomeConfiguration
        /// at the end.
        /// </summary>
        StatusResult ConfigureOutOfHomeAlert(int panelId, int minutes, CommunicationChannelType communicationChannelType, string phoneNumber);

        /// <summary>
        /// textMode is an int, and the phone number comes before the message text, with the channel
        /// last.
        /// </summary>
        StatusResult SendMessageFromPanel(int panelId, int textMode, string phoneNumber, string messageText, CommunicationChannelType communicationChannelType);

        /// <summary>
        /// The test sequence id is a uint, followed by the number of samples; the phone number
        /// comes before the channel in these test commands.
        /// </summary>
        StatusResult GsmReceptionTestStart(int panelId, uint testSequenceId, int numberOfSamples, string phoneNumber, CommunicationChannelType communicationChannelType);

        /// <summary>
        /// Takes a voice-announcement flag and three minute values; InstallationTestModeEnd below
        /// takes only panel, phone number and channel.
        /// </summary>
        StatusResult InstallationTestModeStart(int panelId, bool technicalVoiceAnnouncementsEnabled, int testModeTimeLimitMinutes, int technicalInformationEventsIntervalMinutes, int activityFilesIntervalMinutes, string phoneNumber, CommunicationChannelType communicationChannelType);

        /// <summary>
        /// Device id and command state are ints.
        /// </summary>
        StatusResult ControlLockDeviceStatusCommand(int panelId, string phoneNumber, CommunicationChannelType communicationChannelType, int deviceId, int commandState);

        /// <summary>
        /// The only member answering with StatusResultWithCommandDetails; it takes a command code
        /// and text as strings.
        /// </summary>
        StatusResultWithCommandDetails SendCommandText(int panelId, string phoneNumber, CommunicationChannelType communicationChannelType, string commandCode, string commandText);

        /// <summary>
        /// The FTP and session overloads here take no channel or phone number, and some of their
        /// parameters are named differently, such as ftpAddress here against address in the first
        /// PanelFtpConfigure.
        /// </summary>
        StatusResult PanelFtpConfigure(int panelId, string ftpAddress, int ftpPort, string ftpUserName, string ftpPassword);

        StatusResult PanelFtpDownload(int panelId, string deviceType, string filePath, int batchIdentifier);

        StatusResult PanelSessionStart(int panelId, string address, int port, int timeout);

        StatusResult InstallationTestModeEnd(int panelId, string phoneNumber, CommunicationChannelType communicationChannelType);

        /// <summary>
        /// Like GsmReceptionTestStart it takes a uint test sequence id, plus a device id and a test
        /// timeout.
        /// </summary>
        StatusResult ActivitySensorTestStart(int panelId, uint testSequenceId, int deviceId, int testTimeOut, string phoneNumber, CommunicationChannelType communicationChannelType);

        /// <summary>
        /// Names the panel by account string, not id; AdlPanelHandler counts only a Success or Ok
        /// response as success.
        /// </summary>
        StatusResult PanelTimeZoneSet(PanelTimeZoneData timeZone, string panelAccount, int panelTimeZoneChangeInterval, string phoneNumber, CommunicationChannelType communicationChannelType);

        /// <summary>
        /// DataSynchronisationCommand, SendEventsLogFileCommand and ResetDevice also name the panel
        /// by account string.
        /// </summary>
        StatusResult DataSynchronisationCommand(string panelAccount, string phoneNumber, CommunicationChannelType communicationChannelType);

        StatusResult SendEventsLogFileCommand(string panelAccount, string phoneNumber, CommunicationChannelType communicationChannelType);

        /// <summary>
        /// Device type and device number are ints.
        /// </summary>
        StatusResult ResetDevice(string panelAccount, string phoneNumber, CommunicationChannelType communicationChannelType, int deviceType, int deviceNumber);

        /// <summary>
        /// Takes only the panel account and minutes, with no channel or phone number.
        /// </summary>
        StatusResult SendOutOfHomeConfiguration(string panelAccount, int minutes);
    }
}
