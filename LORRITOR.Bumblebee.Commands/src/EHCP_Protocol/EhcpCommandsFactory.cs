/*
 * Builds EHCP commands for a panel by overriding the methods of the TordaNix commands factory.
 * Each supported method passes its own arguments to one command class. It takes the header from
 * CreateHeader, which fixes every EHCP-specific header field, and the id from GetCommandId, which
 * only accepts three uppercase hex characters. The start and end methods for installation test
 * mode share one command class and differ only in the mode and values they pass. Methods for
 * features this protocol does not offer throw NotSupportedException without building anything.
 */
using System;
using System.Text.RegularExpressions;
using LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Configuration;
using LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.FreeText;
using LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Maintenance;
using LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Sms;
using LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Validation;
using LORRITOR.Bumblebee.Commands.EHCP_Protocol.PhotoVideo;
using LORRITOR.Bumblebee.Commands.Commands.Maintenance;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Types;
using ElraRa.Infrastructure.Enums;

namespace LORRITOR.Bumblebee.Commands.EHCP_Protocol
{
    using Configuration = EHCP_Protocol.Commands.Configuration;


    /// <summary>
    /// Every factory method follows the same order: construct the command, attach a fresh header
    /// and a checked CommandId, then call ValidateArguments before returning. A bad argument
    /// therefore throws here, and the command is never returned.
    /// </summary>
    public class EhcpCommandsFactory : TordaNixCommandsFactory
    {
        /// <summary>
        /// The protocol type, head "EHCP", model version "000000" and time format are fixed for
        /// every header this factory builds.
        /// </summary>
        protected override TordaNixCommandHeader CreateHeader(int panelId, string messageNumber = "000", bool ack = false, string protocolType = "P", string extraCommandText = "")
        {
            // Every caller in this factory passes only panelId, so each header gets message number
            // "000", no ack, protocol type "P" and empty extra text.
            return new EhcpCommandHeader(panelId, protocolType, messageNumber, ack, 
                "EHCP", "000000",  "000yyMMddHHmmss", extraCommandText);
        }

        /// <summary>
        /// This method validates the id rather than creating one: the caller's id is checked and
        /// then handed back.
        /// </summary>
        protected override String GetCommandId(string commmanId)
        {
            // The CommandId must be exactly three uppercase hex characters, such as "000" or
            // "1A3". Lowercase letters, empty input and null are rejected with an
            // ArgumentException.
            if (String.IsNullOrEmpty(commmanId) || !Regex.IsMatch(commmanId, "^[0-9A-F]{3}$"))
                throw new ArgumentException("Argument CommandId isn't within the correct range.");

            // The id is returned exactly as passed, so "1A3" comes back as "1A3", while "7" fails
            // the pattern instead of being padded to "007".
            return commmanId;
        }

        #region PhotoVideo

        /// <summary>
        /// The default commmanId "000" matches the hex pattern, so a caller that leaves it out gets
        /// past the id check.
        /// </summary>
        public override Command PhotoVideoUserRequest(int panelId, string accessCode, int deviceId, int userId = 0, string commmanId = "000")
        {
            // The header is created before CommandId is checked, so an invalid id throws before
            // ValidateArguments runs.
            var photoVideoUserRequestCommand = new EhcpPhotoVideoUserRequest(accessCode, deviceId, userId)
            {
                Header = CreateHeader(panelId),
                CommandId = GetCommandId(commmanId)
            };
            photoVideoUserRequestCommand.ValidateArguments();

            return photoVideoUserRequestCommand;
        }

        #endregion

        #region Maintenance 

        #region CMS connect

        /// <summary>
        /// The address, port and timeout go to the constructor in parameter order, after the access
        /// code.
        /// </summary>
        public override Command CmsConnect(int panelId, string accessCode, string address, int port, int timeout, string commmanId = "000")
        {
            // The Maintenance prefix selects the EHCP class over any other EhcpCmsConnect in
            // scope.
            var cmsConnectCommand = new Commands.Maintenance.EhcpCmsConnect(accessCode, address, port, timeout)
            {
                Header = CreateHeader(panelId),
                CommandId = GetCommandId(commmanId)
            };
            cmsConnectCommand.ValidateArguments();

            return cmsConnectCommand;
        }

        #endregion

        #region FTP Configuration command
        /// <summary>
        /// The username and password are given to the constructor in that order, and this factory
        /// does not test them itself.
        /// </summary>
        public override Command FtpConfigure(int panelId, string accessCode, string address, int port, string username, string password, string commmanId = "000")
        {
            var ftpConfigureCommand = new EhcpFtpConfigure(accessCode, address, port, username, password)
            {
                Header = CreateHeader(panelId),
                CommandId = GetCommandId(commmanId)
            };
            ftpConfigureCommand.ValidateArguments();

            return ftpConfigureCommand;
        }
        #endregion

        /// <summary>
        /// The batch identifier is a plain int that is passed straight through; the CommandId is
        /// the only value this method checks.
        /// </summary>
        public override Command FtpDownload(int panelId, string accessCode, string deviceType, string filePath, int batchIdentifier, string commmanId = "000")
        {
            var ftpDownloadCommand = new EhcpFtpDownload(accessCode, deviceType, filePath, batchIdentifier)
            {
                Header = CreateHeader(panelId),
                CommandId = GetCommandId(commmanId)
            };
            ftpDownloadCommand.ValidateArguments();

            return ftpDownloadCommand;
        }
        #endregion


        /// <summary>
        /// The CommandId parameter is spelled differently here; callers passing it by name must
        /// match.
        /// </summary>
        public override Command RequestMessageFromPanel(int panelId, string accessCode, int textMode, string phoneNumber, string messageText, string commanId = "000")
        {
            // The text mode, phone number and message text reach the constructor in parameter
            // order, and the header and id follow the same steps as in the other methods.
            var requestMessageFromPanelCommand = new EhcpRequestMessageFromPanel(accessCode, textMode, phoneNumber, messageText)
            {
                Header = CreateHeader(panelId),
                CommandId = GetCommandId(commanId)
            };
            requestMessageFromPanelCommand.ValidateArguments();

            return requestMessageFromPanelCommand;
        }

        #region Notification Configuration
        public override Command ConfigureOutOfHomeAlertSettings(int panelId, string accessCode, int minutes, string commandId = "000")
        {
            // The Configuration alias declared inside the namespace resolves to
            // EHCP_Protocol.Commands.Configuration, so this names the EHCP class.
            var configureOutOfHomeAlertSettings = new Configuration.EhcpConfigureOutOfHomeAlertSettings(accessCode, minutes)
            {
                Header = CreateHeader(panelId),
                CommandId = GetCommandId(commandId)
            };
            configureOutOfHomeAlertSettings.ValidateArguments();

            return configureOutOfHomeAlertSettings;
        }
        #endregion

        #region Maintenence
        /// <summary>
        /// The interval arrives as a TimeSpan and is assigned as one, with no conversion to minutes
        /// or seconds in this factory.
        /// </summary>
        public override Command ConfigureEventsLogShipment(int panelId, string accessCode, bool enableEventsLogShipment,
            TimeSpan periodicInterval, string commandId = "000")
        {
            // The flag and interval are set through properties, not the constructor, and must be
            // assigned before ValidateArguments.
            var eventsLogShipment = new EhcpConfigureEventsLogShipment(accessCode)
            {
                CommandId = GetCommandId(commandId),
                Header = CreateHeader(panelId),
                EnableEventsLogShipment = enableEventsLogShipment,
                PeriodicInterval = periodicInterval
            };

            // Unlike the other methods, this initializer assigns CommandId before Header, and
            // initializers run in the order they are listed, so a bad id throws before any header
            // is created.
            eventsLogShipment.ValidateArguments();

            return eventsLogShipment;
        }

        /// <summary>
        /// This command takes nothing from the caller beyond the access code and the id.
        /// </summary>
        public override Command SendEventsLog(int panelId, string accessCode, string commandId = "000")
        {
            var sendEventsLog = new EhcpSendEventsLog(accessCode)
            {
                Header = CreateHeader(panelId),
                CommandId = GetCommandId(commandId)
            };
            sendEventsLog.ValidateArguments();

            return sendEventsLog;
        }
        #endregion

        #region Validation
        /// <summary>
        /// The sequence id is unsigned, so it can use the full 32-bit range.
        /// </summary>
        public override Command GsmReceptionTestStart(int panelId, string accessCode, uint sequenceId, int numberOfSamples, string commanId = "000")
        {
            // The Validation prefix selects the EHCP GSM reception test class, and the sequence id
            // stays a uint all the way to the constructor.
            var configureGsmDeceptionStartTest = new Commands.Validation.EhcpGsmReceptionTestStart(accessCode, sequenceId, numberOfSamples)
            {
                Header = CreateHeader(panelId),
                CommandId = GetCommandId(commanId)
            };
            configureGsmDeceptionStartTest.ValidateArguments();

            return configureGsmDeceptionStartTest;
        }
        public override Command InstallationTestModeStart(int panelId, string accessCode, bool technicalVoiceAnnouncementsEnabled, int testModeTimeLimitMinutes, int technicalInformationEventsIntervalMinutes, int activityFilesIntervalMinutes, string commanId = "000")
        {
            // A mode of 1 starts installation test mode with the given intervals.
            var installationTestMode = new Commands.Validation.EhcpInstallationTestModeStatusChange(1, accessCode, technicalVoiceAnnouncementsEnabled, testModeTimeLimitMinutes, technicalInformationEventsIntervalMinutes, activityFilesIntervalMinutes)
            {
                Header = CreateHeader(panelId),
                CommandId = GetCommandId(commanId)
            };
            // A time limit of 300 would fall outside the 0..255 range declared on the command's
            // property, and an interval of 61 would fall outside 0..60.
            installationTestMode.ValidateArguments();

            return installationTestMode;
        }

        public override Command InstallationTestModeEnd(int panelId, string accessCode, string commanId = "000")
        {
            // A mode of 0 ends test mode; announcements are off and every interval is zero.
            var installationTestMode = new Commands.Validation.EhcpInstallationTestModeStatusChange(0, accessCode, false, 0, 0, 0)
            {
                Header = CreateHeader(panelId),
                CommandId = GetCommandId(commanId)
            };
            // Zero lies within every range declared on the command's properties, and the voice
            // announcement flag is off.
            installationTestMode.ValidateArguments();

            return installationTestMode;
        }
        #endregion

        #region Maintenance
        /// <summary>
        /// The test sequence id, device id and timeout reach the constructor in parameter order,
        /// with none of the reordering that the lock command needs.
        /// </summary>
        public override Command ActivitySensorTestStart(int panelId, string accessCode, uint testSequenceId, int deviceId, int testTimeOut, string commanId = "000")
        {
            var activitySensorTest = new EhcpActivitySensorTestStart(accessCode, testSequenceId, deviceId, testTimeOut)
            {
                Header = CreateHeader(panelId),
                CommandId = GetCommandId(commanId)
            };
            activitySensorTest.ValidateArguments();

            return activitySensorTest;
        }

        /// <summary>
        /// Every time zone value, including the operation type, origin and change interval, is
        /// handed to EhcpTimeZoneSet as given, with no offset arithmetic here.
        /// </summary>
        public override Command TimeZoneSet(int panelId, string accessCode, int olsonId, int timeZoneOffset, int dayLightSaveOffset, DateTime changeDate, TimeZoneOperationType opertionType, TimeZoneCommandOriginType origin, int panelTimeZoneChangeInterval, string commanId = "000")
        {
            var timeZoneCommand = new EhcpTimeZoneSet(accessCode, olsonId, timeZoneOffset, dayLightSaveOffset, changeDate, opertionType, origin, panelTimeZoneChangeInterval)
            {
                Header = CreateHeader(panelId),
                CommandId = GetCommandId(commanId)
            };
            timeZoneCommand.ValidateArguments();

            return timeZoneCommand;
        }

        #endregion

        #region Maintenance

        /// <summary>
        /// panelAccount plays the same role that panelId plays elsewhere: it is the only value
        /// given to CreateHeader.
        /// </summary>
        public override Command DataSynchronisationCommand(int panelAccount, string accessCode, string commanId = "000")
        {
            var dataSynchronizationCommand = new Commands.Maintenance.EhcpDataSynchronisationCommand(accessCode)
            {
                Header = CreateHeader(panelAccount),
                CommandId = GetCommandId(commanId)
            };
            // Apart from the access code, the CommandId is the only caller input that this method
            // checks.
            dataSynchronizationCommand.ValidateArguments();

            return dataSynchronizationCommand;
        }

        /// <summary>
        /// This builds the same EhcpSendEventsLog command as SendEventsLog, "LS".
        /// </summary>
        public override Command SendEventsLogFileCommand(int panelAccount, string accessCode, string commanId = "000")
        {
            var sendEventsLogCommand = new EhcpSendEventsLog(accessCode)
            {
                Header = CreateHeader(panelAccount),
                CommandId = GetCommandId(commanId)
            };
            sendEventsLogCommand.ValidateArguments();

            return sendEventsLogCommand;
        }

        /// <summary>
        /// The device type and device number are both ints and reach EhcpResetDevice in that order.
        /// </summary>
        public override Command ResetDeviceCommand(int panelAccount, string accessCode, int deviceType, int deviceNumber, string commanId = "000")
        {
            var resetPSTNConfigurationCommand = new EhcpResetDevice(accessCode, deviceType, deviceNumber)
            {
                Header = CreateHeader(panelAccount),
                CommandId = GetCommandId(commanId)
            };
            resetPSTNConfigurationCommand.ValidateArguments();

            return resetPSTNConfigurationCommand;
        }

        public override Command ControlLockDeviceStatusCommand(int panelId, string accessCode, int deviceId, int commandState, uint sequenceId, string commanId = "000")
        {
            // The argument order differs from this method's parameters: the sequence id comes
            // before the device id and the command state.
            var controlLockCommand = new Commands.Validation.EhcpControlLockStatus(accessCode, sequenceId, deviceId, commandState)
            {
                Header = CreateHeader(panelId),
                CommandId = GetCommandId(commanId)
            };
            controlLockCommand.ValidateArguments();

            return controlLockCommand;
        }

        #endregion

        #region FreeText
        /// <summary>
        /// The caller supplies both the command code and its text.
        /// </summary>
        public override Command SendCommandText(int panelId, string accessCode, string commandCode, string commandText, string commanId = "000")
        {
            // Any code string passes through, because nothing in this factory ties commandCode to
            // a known command.
            var FreeTextCommand = new EhcpFreeTextCommand(accessCode, commandCode, commandText)
            {
                Header = CreateHeader(panelId),
                CommandId = GetCommandId(commanId)
            };
            FreeTextCommand.ValidateArguments();

            return FreeTextCommand;
        }
        #endregion

        /// <summary>
        /// Commands this protocol does not offer.
        /// </summary>
        public override Command BypassZone(int panelId, string accessCode, int hours, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        /// <summary>
        /// Like BypassZone, each of these throws NotSupportedException at once, before any header
        /// or CommandId work. Even an invalid id therefore gives NotSupportedException rather than
        /// ArgumentException.
        /// </summary>
        public override Command UnbypassZone(int panelId, string accessCode, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public override Command InactivityAndChime(int panelId, string accessCode, int deviceId, OnOffType inactivityState, OnOffType chimeState, OnOffType controlState, string commmanId = "000") => throw new NotSupportedException();
        public override Command ChangeX10DeviceStatus(int panelId, string accessCode, OnOffActivateType status, OffOnType response, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public override Command ChangeRFOutputDeviceStatus(int panelId, string accessCode, OnOffActivateType status, OffOnType response, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public override Command ChangeDoorLockDeviceStatus(int panelId, string accessCode, OnOffActivateType status, OffOnType response, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public override Command GetDoorLockDeviceStatus(int panelId, string accessCode, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public override Command GetRFDeviceStatus(int panelId, string accessCode, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public override Command PerimeterDeviceVoice(int panelId, string accessCode, ChangeStatusType changeStatusType, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public override Command PerimeterDeviceFlash(int panelId, string accessCode, ChangeStatusType changeStatusType, int deviceId, string commmanId = "000") => throw new NotSupportedException();
        public override Command PhotoVideoRequestStoredFileFromDevice(int panelId, string accessCode, int deviceId, int lastVideoIndex, string commmanId = "000") => throw new NotSupportedException();
        /// <summary>
        /// Its action and time arguments are never read, since the body only throws.
        /// </summary>
        public override Command RemotePstnDisconnect(int panelId, string accessCode, int action, int time, string commmanId = "000") => throw new NotSupportedException();

    }
}
