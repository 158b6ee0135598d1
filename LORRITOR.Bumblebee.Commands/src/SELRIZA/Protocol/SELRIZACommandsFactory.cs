/*
 * Factory that builds SELRIZA-variant command objects for a panel. Each supported method follows
 * the same steps: construct the variant command, attach a fresh SELRIZA header for the panel,
 * check and set the three-character command id, and then run argument validation before returning
 * it. A bad command id therefore throws before validation runs, and any out-of-range field throws
 * before a command is handed back. Several requests the base factory offers are refused with
 * NotSupportedException. Two event-log requests reuse Ehcp command types but still get the SELRIZA
 * header.
 */
using System;
using System.Text.RegularExpressions;
using LORRITOR.Bumblebee.Commands.Commands.Maintenance;
using LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Maintenance;
using LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.ArmCommands;
using LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.Configuration;
using LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.HomeAutomation;
using LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.Maintenance;
using LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.PhotoVideo;
using LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.SpecialCommands;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using ElraRa.Infrastructure.Enums;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol
{
    public class SELRIZACommandsFactory : TordaNixCommandsFactory
    {
        protected override TordaNixCommandHeader CreateHeader(int panelId, string messageNumber = "000",
                                                               bool ack = false, string protocolType = "P", string extraCommandText = "")
        {
            // The head, model version and date format are fixed here, and extraCommandText is not
            // passed on. The methods below only supply panelId, so every header gets protocol P,
            // message number 000 and no ack.
            return new SELRIZACommandHeader(panelId, protocolType, messageNumber, ack, "SELRIZA", "000000", "000yyMMddHHmmss");
        }
        
        protected override string GetCommandId(string commmanId)
        {
            // The null-or-empty test comes first so that Regex.IsMatch never receives null, which
            // it would reject with ArgumentNullException. The pattern accepts exactly three
            // uppercase hex characters: 0FF and 123 pass, while 0ff, 12 and 1000 fail.
            if(string.IsNullOrEmpty(commmanId) || !Regex.IsMatch(commmanId, "^[0-9A-F]{3}$")) // Before it was accepting also digits from 000 to 999 was was changed for hex values only
            {
                throw new ArgumentException("Argument CommandId isn't within the correct range.");
            }

            // A valid id is returned exactly as given. No padding or case change is applied.
            return commmanId;
        }
        
        /// <summary>
        /// The accessCode default of null is handed straight to the command constructor, and any
        /// rejection of it is left to that constructor or to validation.
        /// </summary>
        public override Command ForceArm(int panelId, int userId = 0, string accessCode = null, int partition = 0,
                                         string commmanId = "000", Guid messageId = new Guid())
        {
            // The object initializer runs after the constructor, so the header and command id are
            // in place before ValidateArguments checks the header along with the command's own
            // fields.
            var command = new SELRIZAForceArm(accessCode, partition)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            // Throws ArgumentException if the header or any validated property, such as a device
            // id above 999, is out of range. The command is only returned if this passes.
            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The device id goes to the SELRIZA subclass, and lastVideoIndex goes on to the TordaNix
        /// base.
        /// </summary>
        public override Command PhotoVideoRequestStoredFileFromDevice(int panelId, string accessCode, int deviceId, int lastVideoIndex, string commmanId = "000")
        {
            var command = new SELRIZAPhotoVideoRequestStoredFileFromDevice(accessCode, deviceId, lastVideoIndex)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            command.ValidateArguments();
            return command;
        }


        /// <summary>
        /// userId defaults to 0, which the command formats as 000.
        /// </summary>
        public override Command PhotoVideoUserRequest(int panelId, string accessCode, int deviceId, int userId = 0, string commmanId = "000")
        {
            var command = new SELRIZAPhotoVideoUserRequest(accessCode, deviceId, userId)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The hours value and device id are passed in the order the SELRIZA constructor expects:
        /// access code, hours, then device.
        /// </summary>
        public override Command BypassZone(int panelId, string accessCode, int hours, int deviceId, string commmanId = "000")
        {
            var command = new SELRIZABypassZone(accessCode, hours, deviceId)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            command.ValidateArguments();
            return command;
        }

        public override Command UnbypassZone(int panelId, string accessCode, int deviceId, string commmanId = "000")
        {
            var command = new SELRIZAUnbypassZone(accessCode, deviceId)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The constructor takes the three on/off states before the device id, which is the reverse
        /// of this method's parameter order.
        /// </summary>
        public override Command InactivityAndChime(int panelId, string accessCode, int deviceId, OnOffType inactivityState, OnOffType chimeState, OnOffType controlState, string commmanId = "000")
        {
            var command = new SELRIZAInactivityAndChime(accessCode, inactivityState, chimeState, controlState, deviceId)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The X10, RF output and door-lock change methods share the same parameters and differ
        /// only in the command type they build.
        /// </summary>
        public override Command ChangeX10DeviceStatus(int panelId, string accessCode, OnOffActivateType status, OffOnType response, int deviceId, string commmanId = "000")
        {
            var command = new SELRIZAChangeX10DeviceStatus(accessCode, status, response, deviceId)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            command.ValidateArguments();
            return command;
        }

        public override Command ChangeRFOutputDeviceStatus(int panelId, string accessCode, OnOffActivateType status, OffOnType response, int deviceId, string commmanId = "000")
        {
            var command = new SELRIZAChangeRFOutputDeviceStatus(accessCode, status, response, deviceId)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            command.ValidateArguments();
            return command;
        }

        public override Command ChangeDoorLockDeviceStatus(int panelId, string accessCode, OnOffActivateType status, OffOnType response, int deviceId, string commmanId = "000")
        {
            var command = new SELRIZAChangeDoorLockDeviceStatus(accessCode, status, response, deviceId)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The door-lock and RF status queries need only an access code and a device id.
        /// </summary>
        public override Command GetDoorLockDeviceStatus(int panelId, string accessCode, int deviceId, string commmanId = "000")
        {
            var command = new SELRIZAGetDoorLockDeviceStatus(accessCode, deviceId)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            command.ValidateArguments();
            return command;
        }

        public override Command GetRFDeviceStatus(int panelId, string accessCode, int deviceId, string commmanId = "000")
        {
            var command = new SELRIZAGetRFDeviceStatus(accessCode, deviceId)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The voice and flash methods map the same change-status type and device id onto their own
        /// command types.
        /// </summary>
        public override Command PerimeterDeviceVoice(int panelId, string accessCode, ChangeStatusType changeStatusType, int deviceId, string commmanId = "000")
        {
            var command = new SELRIZAPerimeterDeviceVoice(accessCode, changeStatusType, deviceId)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            command.ValidateArguments();
            return command;
        }

        public override Command PerimeterDeviceFlash(int panelId, string accessCode, ChangeStatusType changeStatusType, int deviceId, string commmanId = "000")
        {
            var command = new SELRIZAPerimeterDeviceFlash(accessCode, changeStatusType, deviceId)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The address, port and timeout are passed through unchanged, and the base command's
        /// validators check them.
        /// </summary>
        public override Command CmsConnect(int panelId, string accessCode, string address, int port, int timeout, string commmanId = "000")
        {
            var command = new SelrizaCmsConnect(accessCode, address, port, timeout)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            command.ValidateArguments();
            return command;
        }

        public override Command RemotePstnDisconnect(int panelId, string accessCode, int action, int time, string commmanId = "000")
        {
            var command = new SelrizaRemotePstnDisconnect(accessCode, action, time)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The password is stored as given and only padded when the message is formatted.
        /// </summary>
        public override Command FtpConfigure(int panelId, string accessCode, string address, int port, string username, string password, string commmanId = "000")
        {
            var command = new SelrizaFtpConfigure(accessCode, address, port, username, password)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The batch identifier is later written as eight hex digits.
        /// </summary>
        public override Command FtpDownload(int panelId, string accessCode, string deviceType, string filePath, int batchIdentifier, string commmanId = "000")
        {
            var command = new SelrizaFtpDownload(accessCode, deviceType, filePath, batchIdentifier)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commmanId)
            };
            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// This request is not available for this panel type, and every call throws.
        /// </summary>
        public override Command RequestMessageFromPanel(int panelId, string accessCode, int textMode, string phoneNumber, string messageText, string commmanId = "000")
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This panel type does not support out-of-home alert configuration, and every call throws.
        /// </summary>
        public override Command ConfigureOutOfHomeAlertSettings(int panelId, string accessCode, int minutes, string commandId = "000")
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reuses the Ehcp events-log command but gives it a SELRIZA header and the same hex
        /// command-id check as the other commands.
        /// </summary>
        public override Command SendEventsLog(int panelId, string accessCode, string commandId = "000")
        {
            var command = new EhcpSendEventsLog(accessCode)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commandId)
            };
            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The GSM reception test cannot be built for this panel type, and every call throws.
        /// </summary>
        public override Command GsmReceptionTestStart(int panelId, string accessCode, uint sequenceId, int numberOfSamples, string commanId = "000")
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Delegates entirely to the base factory, so key fobs are built exactly as for TordaNix.
        /// </summary>
        public override Command AddKeyFob(Guid messageId, int panelId, int masterId, int relatedUserId)
        {
            return base.AddKeyFob(messageId, panelId, masterId, relatedUserId);
        }

        /// <summary>
        /// Every call to the installation test-mode, activity-sensor, data-sync, log-file, reset,
        /// lock-control, command-text and time-zone methods below throws NotSupportedException.
        /// </summary>
        public override Command InstallationTestModeStart(int panelId, string accessCode, bool technicalVoiceAnnouncementsEnabled, int testModeTimeLimitMinutes, int technicalInformationEventsIntervalMinutes, int activityFilesIntervalMinutes, string commanId = "000")
        {
            throw new NotSupportedException();
        }

        public override Command InstallationTestModeEnd(int panelId, string accessCode, string commanId = "000")
        {
            throw new NotSupportedException();
        }

        public override Command ActivitySensorTestStart(int panelId, string accessCode, uint testSequenceId, int deviceId, int testTimeOut, string commanId = "000")
        {
            throw new NotSupportedException();
        }

        public override Command DataSynchronisationCommand(int panelAccount, string accessCode, string commanId = "000")
        {
            throw new NotSupportedException();
        }

        public override Command SendEventsLogFileCommand(int panelAccount, string accessCode, string commanId = "000")
        {
            throw new NotSupportedException();
        }

        public override Command ResetDeviceCommand(int panelAccount, string accessCode, int deviceType, int deviceNumber, string commanId = "000")
        {
            throw new NotSupportedException();
        }

        public override Command ControlLockDeviceStatusCommand(int panelId, string accessCode, int deviceId, int commandState, uint sequenceId, string commanId = "000")
        {
            throw new NotSupportedException();
        }

        public override Command SendCommandText(int panelId, string accessCode, string commandCode, string commandText, string commanId = "000")
        {
            throw new NotSupportedException();
        }

        public override Command TimeZoneSet(int panelId, string accessCode, int olsonId, int timeZoneOffset, int dayLightSaveOffset, DateTime changeDate, TimeZoneOperationType opertionType, TimeZoneCommandOriginType origin, int panelTimeZoneChangeInterval, string commanId = "000")
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The enable flag and interval are set in the initializer after construction, so they are
        /// present when ValidateArguments runs.
        /// </summary>
        public override Command ConfigureEventsLogShipment(int panelId, string accessCode, bool enableEventsLogShipment, TimeSpan periodicInterval, string commandId = "000")
        {
            var command = new EhcpConfigureEventsLogShipment(accessCode)
            {
                Header = CreateHeader(panelId: panelId),
                CommandId = GetCommandId(commandId),
                EnableEventsLogShipment = enableEventsLogShipment,
                PeriodicInterval = periodicInterval
            };
            command.ValidateArguments();
            return command;
        }
    }
}
