/*
 * Turns protocol-neutral requests into SYSANO command objects by overriding the
 * TordaNixCommandsFactory members, so code that holds the base factory type gets SYSANO commands
 * from this class. Each supported method calls a command constructor with its own arguments, sets
 * Header from CreateHeader and CommandId from GetCommandId in the object initializer, calls
 * ValidateArguments and returns the command. Any exception from ValidateArguments propagates, and
 * in that case nothing is returned. Since GetCommandId returns null, the incoming command id
 * matters only as the header message number, and a few methods fix that number at "000". Several
 * Selriza and EHCP command types also get a SYSANO header here, and the members at the end throw
 * NotSupportedException without building anything.
 */
using System;
using LORRITOR.Bumblebee.Commands.Commands.Maintenance;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Maintenance;
using LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.Maintenance;
using LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands;
using LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.Configuration;
using LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.HomeAutomation;
using LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.Maintenance;
using LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.PhotoVideo;
using LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.ProgramCommands;
using LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.SpecialCommands;
using LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.TestCommands;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol
{
    /// <summary>
    /// Every command is built, given its header, validated and returned. ValidateArguments throws
    /// ArgumentException when a value is out of range.
    /// </summary>
    public class SYSANOCommandsFactory : TordaNixCommandsFactory
    {
        /// <summary>
        /// Model version "000000", with "000" placed in front of the date format. protocolType is
        /// passed through, but extraCommandText is not.
        /// </summary>
        protected override TordaNixCommandHeader CreateHeader(int panelId, string messageNumber = "000", bool ack = false,
            string protocolType = "P", string extraCommandText = "")
        {
            // The header constructor takes protocolType before messageNumber, the reverse of this
            // method's parameter order. Both are strings, so swapping them here would still
            // compile but would put the message number in the protocol slot. panelId,
            // messageNumber, ack and protocolType come from the caller. The protocol name, model
            // version and date pattern are literals, so every header made by this factory shares
            // them.
            return new SYSANOCommandHeader(panelId, protocolType, messageNumber, ack, "SYSANO",
                "000000", "000yyMMddHHmm");
        }

        /// <summary>
        /// CommandId is always null for SYSANO commands, whatever id is passed in.
        /// </summary>
        protected override string GetCommandId(string commandId)
        {
            // Discarding the argument means each command built below ends with a null CommandId.
            // For example, a call with commandId "042" yields header message number "042" (where
            // the method passes commandId on) and CommandId null.
            return null;
        }

        /// <summary>
        /// The header is always created with ack false and protocol type "P".
        /// </summary>
        public override Command PhotoVideoRequestStoredFileFromDevice(int panelId, string accessCode, int deviceId, int lastVideoIndex, string commandId = "000")
        {
            // Constructor arguments go in the order accessCode, deviceId, lastVideoIndex. The
            // object initializer runs only after the constructor returns, so the constructor
            // itself cannot read Header or CommandId. panelId is used only for the header.
            var command = new SYSANOPhotoVideoRequestStoredFileFromDevice(
                accessCode,
                deviceId,
                lastVideoIndex)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            // Validation runs after Header is assigned, so header properties can be checked along
            // with the command's own.
            command.ValidateArguments();
            // The instance returned is the same one that was validated. The caller can set no
            // field on it before validation.
            return command;
        }

        /// <summary>
        /// accessCode and deviceId go to the command constructor, while panelId and commandId only
        /// shape the header, which is built with ack false and protocol type "P".
        /// </summary>
        public override Command PhotoVideoUserRequest(int panelId, string accessCode, int deviceId, int userId = 0, string commandId = "000")
        {
            // The same build pattern as the stored-file request, with a two-argument constructor.
            var command = new SYSANOPhotoVideoUserRequest(
                accessCode,
                deviceId)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            // Validation comes last so that it sees both the constructor values and the header set
            // by the initializer.
            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// hours and deviceId reach the command in the same order as the parameters. Any range
        /// check on them belongs to the command's ValidateArguments, not to this factory.
        /// </summary>
        public override Command BypassZone(int panelId, string accessCode, int hours, int deviceId,
            string commandId = "000")
        {
            // The argument order is accessCode, hours, deviceId. Both numbers are ints, so a swap
            // here would compile silently.
            var command = new SYSANOBypassZone(
                accessCode,
                hours,
                deviceId)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The counterpart of BypassZone without an hours value. The zone is chosen by deviceId
        /// alone.
        /// </summary>
        public override Command UnbypassZone(int panelId, string accessCode, int deviceId, string commandId = "000")
        {
            var command = new SYSANOUnbypassZone(
                accessCode,
                deviceId)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            // If the command rejects deviceId or accessCode, the exception reaches the caller of
            // UnbypassZone directly.
            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The three state parameters share the OnOffType type and are passed through unchanged.
        /// </summary>
        public override Command InactivityAndChime(int panelId, string accessCode, int deviceId, OnOffType inactivityState,
            OnOffType chimeState, OnOffType controlState, string commandId = "000")
        {
            // The constructor wants the three OnOffType states before deviceId, while this method
            // lists deviceId first. Keep the constructor order, because inactivity, chime and
            // control states have the same type and a mix-up would not be caught by the compiler.
            var command = new SYSANOInactivityAndChime(
                accessCode,
                inactivityState,
                chimeState,
                controlState,
                deviceId)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// ChangeX10DeviceStatus, ChangeRFOutputDeviceStatus and ChangeDoorLockDeviceStatus share
        /// one shape: status of OnOffActivateType, response of OffOnType, then deviceId, passed to
        /// the command in that order. They differ only in the command type built.
        /// </summary>
        public override Command ChangeX10DeviceStatus(int panelId, string accessCode, OnOffActivateType status, OffOnType response, int deviceId, string commandId = "000")
        {
            // response is an OffOnType while status is an OnOffActivateType, so these two cannot
            // be swapped without a compile error, unlike the int arguments elsewhere.
            var command = new SYSANOChangeX10DeviceStatus(
                accessCode,
                status,
                response,
                deviceId)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// Same argument shape as the X10 variant, building the RF output command instead.
        /// </summary>
        public override Command ChangeRFOutputDeviceStatus(int panelId, string accessCode, OnOffActivateType status, OffOnType response, int deviceId, string commandId = "000")
        {
            var command = new SYSANOChangeRFOutputDeviceStatus(
                accessCode,
                status,
                response,
                deviceId)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// Same argument shape again, building the door lock command.
        /// </summary>
        public override Command ChangeDoorLockDeviceStatus(int panelId, string accessCode, OnOffActivateType status, OffOnType response, int deviceId, string commandId = "000")
        {
            var command = new SYSANOChangeDoorLockDeviceStatus(
                accessCode,
                status,
                response,
                deviceId)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// A status query that carries only accessCode and deviceId. The door lock state itself
        /// would come back in a reply, not in this command.
        /// </summary>
        public override Command GetDoorLockDeviceStatus(int panelId, string accessCode, int deviceId,
            string commandId = "000")
        {
            var command = new SYSANOGetDoorLockDeviceStatus(
                accessCode,
                deviceId)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The RF counterpart of GetDoorLockDeviceStatus, with the same two constructor arguments.
        /// </summary>
        public override Command GetRFDeviceStatus(int panelId, string accessCode, int deviceId, string commandId = "000")
        {
            var command = new SYSANOGetRFDeviceStatus(
                accessCode,
                deviceId)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// PerimeterDeviceVoice and PerimeterDeviceFlash take the same ChangeStatusType and
        /// deviceId and differ only in the command type.
        /// </summary>
        public override Command PerimeterDeviceVoice(int panelId, string accessCode, ChangeStatusType changeStatusType,
            int deviceId, string commandId = "000")
        {
            var command = new SYSANOPerimeterDeviceVoice(
                accessCode,
                changeStatusType,
                deviceId)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// Flash variant of the perimeter device command. Its argument order matches the voice
        /// variant exactly.
        /// </summary>
        public override Command PerimeterDeviceFlash(int panelId, string accessCode, ChangeStatusType changeStatusType,
            int deviceId, string commandId = "000")
        {
            var command = new SYSANOPerimeterDeviceFlash(
                accessCode,
                changeStatusType,
                deviceId)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// Unlike the Selriza and EHCP commands that follow, this one still passes commmanId to
        /// CreateHeader as the message number.
        /// </summary>
        public override Command CmsConnect(int panelId, string accessCode, string address, int port, int timeout, string commmanId = "000")
        {
            // address, port and timeout go to the command in that order. port and timeout are
            // plain ints and get no conversion here.
            var command = new SysanoCmsConnect(accessCode, address, port, timeout)
            {
                Header = CreateHeader(panelId, commmanId, false, "P", ""),
                CommandId = GetCommandId(commmanId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The header message number is always "000" here. commmanId only reaches GetCommandId,
        /// which returns null.
        /// </summary>
        public override Command FtpConfigure(int panelId, string accessCode, string address, int port, string username, string password, string commmanId = "000")
        {
            // A Selriza command type is reused, but because Header comes from this class's
            // CreateHeader it carries the SYSANO protocol name, model version and date pattern.
            // username and password are handed over exactly as received.
            var command = new SelrizaFtpConfigure(accessCode, address, port, username, password)
            {
                Header = CreateHeader(panelId, "000", false, "P", ""),
                CommandId = GetCommandId(commmanId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// As in FtpConfigure, the header message number is fixed at "000" rather than taken from
        /// commmanId.
        /// </summary>
        public override Command FtpDownload(int panelId, string accessCode, string deviceType, string filePath, int batchIdentifier, string commmanId = "000")
        {
            // deviceType and filePath are strings passed unchanged, and batchIdentifier is the
            // only numeric value. The header is again built with message number "000".
            var command = new SelrizaFtpDownload(accessCode, deviceType, filePath, batchIdentifier)
            {
                Header = CreateHeader(panelId, "000", false, "P", ""),
                CommandId = GetCommandId(commmanId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The header message number is fixed at "000", and commandId is ignored.
        /// </summary>
        public override Command SendEventsLog(int panelId, string accessCode, string commandId = "000")
        {
            // An EHCP command type whose constructor takes only accessCode. panelId reaches it
            // solely through the header.
            var command = new EhcpSendEventsLog(accessCode)
            {
                Header = CreateHeader(panelId, "000", false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// Both settings are set through the initializer after construction, so they are in place
        /// before ValidateArguments runs.
        /// </summary>
        public override Command ConfigureEventsLogShipment(int panelId, string accessCode, bool enableEventsLogShipment, TimeSpan periodicInterval, string commandId = "000")
        {
            // Only accessCode goes to the constructor. PeriodicInterval is assigned even when
            // enableEventsLogShipment is false, so the command always carries whatever TimeSpan
            // the caller passed.
            var command = new EhcpConfigureEventsLogShipment(accessCode) 
            {
                Header = CreateHeader(panelId, "000", false, "P", ""),
                CommandId = GetCommandId(commandId),
                EnableEventsLogShipment = enableEventsLogShipment,
                PeriodicInterval = periodicInterval
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// Two-argument photo/video command, built with the usual header from panelId and
        /// commandId.
        /// </summary>
        public override Command PhotoVideoRound(int panelId, string accessCode, int deviceId, string commandId = "000")
        {
            var command = new SYSANOPhotoVideoRound(accessCode, deviceId)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// alliance1 and alliance2 are both ints passed in parameter order. Swapping them would
        /// compile, so the order must match the constructor.
        /// </summary>
        public override Command AllianceCall(int panelId, string accessCode, ActionType action, int alliance1, int alliance2, string commandId = "000")
        {
            var command = new SYSANOAllianceCall(accessCode, action, alliance1, alliance2)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// action and dtmfCode go to the command unchanged. Any limit on dtmfCode's value is left
        /// to the command's validation.
        /// </summary>
        public override Command DtmfCode(int panelId, string accessCode, DTMFCodeActionType action, int dtmfCode, string commandId = "000")
        {
            var command = new SYSANODtmfCode(accessCode, action, dtmfCode)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The action enum alone tells the command which device count is requested. No device id is
        /// involved.
        /// </summary>
        public override Command NumberOfDevices(int panelId, string accessCode, GetNumberOfDevicesType action, string commandId = "000")
        {
            var command = new SYSANONumberOfDevices(accessCode, action)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// Sets the jamming feature state through JammingFeatureStateType. ProgramJammingDetection
        /// further down uses a different configuration type and command.
        /// </summary>
        public override Command JammingFeature(int panelId, string accessCode, JammingFeatureStateType action, string commandId = "000")
        {
            var command = new SYSANOJammingFeature(accessCode, action)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// panelId addresses the header, while newPanelId travels inside the command. This is how a
        /// panel can be told to take a different id while the message still goes to its current
        /// one.
        /// </summary>
        public override Command ProgramPanelConfiguration(int panelId, string accessCode, ActionType action, int newPanelId, int fullArmEntryTime,
            int partPerimeterArmEntryTime, int fullArmExitTime, int partPerimeterArmExitTime, int sirenVolume,
            int sirenTime, int beepVolume, ReportFaultType faultType, int timeOfDelay, string commandId = "000")
        {
            // Ten of the twelve constructor arguments are ints in a row (entry times, exit times,
            // siren and beep values, delay). Their positional order must match the constructor
            // exactly, since the compiler cannot catch a swap.
            var command = new SYSANOProgramPanelConfiguration(accessCode, action, newPanelId, fullArmEntryTime,
                    partPerimeterArmEntryTime, fullArmExitTime, partPerimeterArmExitTime, sirenVolume,
                    sirenTime, beepVolume, faultType, timeOfDelay)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The three arm-type enums and the two device-type enums each have distinct types. Only
        /// deviceId and serialNumber could be confused with other arguments of their kind.
        /// </summary>
        public override Command ProgramIntrusionDevice(int panelId, string accessCode, ProgramActionType action,
            IntrusionDeviceType intrusionDeviceType, ProgramIntrusionDeviceType programIntrusionDeviceType,
            ProgramFullArmType fullArmType, ProgramPartArmType partArmType, ProgramPerimeterArmType perimeterArmType,
            int deviceId, string serialNumber, string commandId = "000")
        {
            // serialNumber is passed as a string, with no parsing or trimming here.
            var command = new SYSANOProgramIntrusionDevice(accessCode, action, intrusionDeviceType,
                    programIntrusionDeviceType, fullArmType, partArmType, perimeterArmType, deviceId, serialNumber)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// userId and deviceId are adjacent ints, so their order in the constructor call matters.
        /// tagReaderType is passed last, after serialNumber.
        /// </summary>
        public override Command ProgramUserDevices(int panelId, string accessCode, ProgramActionType programActionType,
            UserDeviceType userDeviceType, int userId, int deviceId, string serialNumber, TagReaderType tagReaderType, string commandId = "000")
        {
            var command = new SYSANOProgramUserDevices(accessCode, programActionType, userDeviceType, userId, deviceId, serialNumber, tagReaderType)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// pulseDuration is a raw int handed to the command. Its unit and range are whatever
        /// SYSANOHomeAutomationDevicesInformation defines.
        /// </summary>
        public override Command HomeAutomationDevicesInformation(int panelId, string accessCode,
            ProgramActionType action,
            HomeDeviceType homeDeviceType, int deviceId, string serialNumber, HomeDeviceActionType homeDeviceActionType,
            int pulseDuration, string commandId = "000")
        {
            var command = new SYSANOHomeAutomationDevicesInformation(accessCode, action,
                    homeDeviceType, deviceId, serialNumber, homeDeviceActionType, pulseDuration)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// code and password are ints passed as the last two constructor arguments, after
        /// controllerType. Neither is converted or masked here.
        /// </summary>
        public override Command CentralUserInformation(int panelId, string accessCode, ProgramActionType action, int userId,
            UserType userType, int tempAccessNumber, ControllerType controllerType, int code, int password, string commandId = "000")
        {
            var command = new SYSANOCentralUserInformation(accessCode, action, userId, userType, tempAccessNumber,
                    controllerType, code, password)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// Incoming and outcoming call information share one shape: action, number, then
        /// phoneNumber as an int. The two methods differ only in the command type built.
        /// </summary>
        public override Command CentralCallIncomingInformation(int panelId, string accessCode, ProgramActionType action, int number, int phoneNumber, string commandId = "000")
        {
            var command = new SYSANOCentralCallIncomingInformation(accessCode, action, number, phoneNumber)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// Same arguments as the incoming variant, producing the outcoming command.
        /// </summary>
        public override Command CentralCallOutcomingInformation(int panelId, string accessCode, ProgramActionType action, int number, int phoneNumber, string commandId = "000")
        {
            var command = new SYSANOCentralCallOutcomingInformation(accessCode, action, number, phoneNumber)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// tagId comes before userId in both the parameters and the constructor call. Both are
        /// ints, so the order must be kept.
        /// </summary>
        public override Command ProgramInformationTags(int panelId, string accessCode, ProgramActionType action, int tagId, int userId, string serialNumber, string commandId = "000")
        {
            var command = new SYSANOProgramInformationTags(accessCode, action, tagId, userId, serialNumber)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// deviceId and deviceToActivateId are both ints, separated by keyNumber and
        /// activateDeviceType. Each must stay in its constructor position.
        /// </summary>
        public override Command ProgramKeys(int panelId, string accessCode, ActionType action, UserKeysDeviceType keysDeviceType, int deviceId, int keyNumber, ActivateDeviceType activateDeviceType, int deviceToActivateId, string commandId = "000")
        {
            var command = new SYSANOProgramKeys(accessCode, action, keysDeviceType, deviceId, keyNumber, activateDeviceType, deviceToActivateId)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// transmissionScenario is a string passed unchanged. photoVideoTransmissionType picks the
        /// transmission kind.
        /// </summary>
        public override Command ProgramScenario(int panelId, string accessCode, string transmissionScenario,
            PhotoVideoTransmissionType photoVideoTransmissionType, string commandId = "000")
        {
            var command = new SYSANOProgramScenario(accessCode, transmissionScenario, photoVideoTransmissionType)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// A single enum configures the tamper behaviour. There is no device id, so this applies at
        /// panel level as far as this factory is concerned.
        /// </summary>
        public override Command ProgramTamper(int panelId, string accessCode, TamperConfigurationType tamperConfiguration, string commandId = "000")
        {
            var command = new SYSANOProgramTamper(accessCode, tamperConfiguration)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// The configuration counterpart of JammingFeature, taking a JammingConfigurationType.
        /// </summary>
        public override Command ProgramJammingDetection(int panelId, string accessCode, JammingConfigurationType jammingConfiguration, string commandId = "000")
        {
            var command = new SYSANOProgramJammingDetection(accessCode, jammingConfiguration)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// simNumber is a long because the value may be too large for an int.
        /// </summary>
        public override Command ProgramSIMNumber(int panelId, string accessCode, long simNumber, string commandId = "000")
        {
            // The long is handed straight to the command without narrowing to int.
            var command = new SYSANOProgramSIMNumber(accessCode, simNumber)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }

        /// <summary>
        /// token is an int passed unchanged into the test message.
        /// </summary>
        public override Command AtlasTestMessage(int panelId, string accessCode, int token, string commandId = "000")
        {
            var command = new SYSANOAtlasTestMessage(accessCode, token)
            {
                Header = CreateHeader(panelId, commandId, false, "P", ""),
                CommandId = GetCommandId(commandId)
            };

            command.ValidateArguments();
            return command;
        }
        /// <summary>
        /// Commands this protocol does not offer.
        /// </summary>
        public override Command ActivitySensorTestStart(int panelId, string accessCode, uint testSequenceId, int deviceId, int testTimeOut, string commanId = "000") => throw new NotSupportedException();
        /// <summary>
        /// Like ActivitySensorTestStart above, each of these expression-bodied overrides throws at
        /// once, before any header is created or validation runs. Callers that reach SYSANO through
        /// the base factory must handle NotSupportedException for these commands.
        /// </summary>
        public override Command ConfigureOutOfHomeAlertSettings(int panelId, string accessCode, int minutes, string commandId = "000") => throw new NotSupportedException();
        public override Command ControlLockDeviceStatusCommand(int panelId, string accessCode, int deviceId, int commandState, uint sequenceId, string commanId = "000") => throw new NotSupportedException();
        public override Command DataSynchronisationCommand(int panelAccount, string accessCode, string commanId = "000") => throw new NotSupportedException();
        public override Command GsmReceptionTestStart(int panelId, string accessCode, uint sequenceId, int numberOfSamples, string commanId = "000") => throw new NotSupportedException();
        public override Command InstallationTestModeStart(int panelId, string accessCode, bool technicalVoiceAnnouncementsEnabled, int testModeTimeLimitMinutes, int technicalInformationEventsIntervalMinutes, int activityFilesIntervalMinutes, string commanId = "000") => throw new NotSupportedException();
        public override Command InstallationTestModeEnd(int panelId, string accessCode, string commanId = "000") => throw new NotSupportedException();
        public override Command RemotePstnDisconnect(int panelId, string accessCode, int action, int time, string commmanId = "000") => throw new NotSupportedException();
        public override Command RequestMessageFromPanel(int panelId, string accessCode, int textMode, string phoneNumber, string messageText, string commmanId = "000") => throw new NotSupportedException();
        public override Command ResetDeviceCommand(int panelAccount, string accessCode, int deviceType, int deviceNumber, string commanId = "000") => throw new NotSupportedException();
        public override Command SendCommandText(int panelId, string accessCode, string commandCode, string commandText, string commanId = "000") => throw new NotSupportedException();
        public override Command SendEventsLogFileCommand(int panelAccount, string accessCode, string commanId = "000") => throw new NotSupportedException();
        /// <summary>
        /// The time zone enums are referred to by their full ElraRa.Infrastructure.Enums name
        /// because that namespace has no using directive in this file.
        /// </summary>
        public override Command TimeZoneSet(int panelId, string accessCode, int olsonId, int timeZoneOffset, int dayLightSaveOffset, DateTime changeDate, ElraRa.Infrastructure.Enums.TimeZoneOperationType opertionType, ElraRa.Infrastructure.Enums.TimeZoneCommandOriginType origin, int panelTimeZoneChangeInterval, string commanId = "000") => throw new NotSupportedException();

    }
}
