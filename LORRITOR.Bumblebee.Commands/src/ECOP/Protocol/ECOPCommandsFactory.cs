/*
 * Turns panel operations into ECOP command objects and turns raw ECOP text back into them. Each
 * CommandsFactory override only constructs and returns one command object, reordering its
 * arguments to fit that class's constructor and passing the caller's message id along. Parse goes
 * the other way: it finds an ECOP header with a regular expression and cuts the message to its
 * declared length. It then picks a class name from the command code through a static code table,
 * builds an empty instance by reflection, lets the header and the command parse their parts, and
 * validates the result. The code table is built on first use and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands;
using LORRITOR.Bumblebee.Common;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Events.ECOP.Protocol;
using System.ComponentModel.DataAnnotations;
using ElraRa.Infrastructure.Entites;
using LORRITOR.Bumblebee.Events.ECOP.Protocol.Enums;
using ElraRa.Infrastructure.Enums;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol
{
    /// <summary>
    /// Every method that builds a command passes panelId ahead of the message id, whatever order
    /// its own parameters use, except where a constructor below expects otherwise.
    /// </summary>
    public class ECOPCommandsFactory : CommandsFactory
    {

        /// <summary>
        /// When the caller omits messageId, the default Guid value is passed, as on the other
        /// methods here that default messageId.
        /// </summary>
        public override Command Arm(int panelId, int userId = 0, string accessCode = null,
            string commmanId = "000", Guid messageId = new Guid())
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ArmCommand(panelId, messageId, userId);
        }

        public override Command ForceArm(int panelId, int userId = 0, string accessCode = null, int partition = 0, string
            commmanId = "000", Guid messageId = new Guid())
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ForceArmCommand(panelId, messageId, userId);
        }

        /// <summary>
        /// The partition handed to PartArmCommand is ecopPartition, which is
        /// DevicePartition.Perimeter when the caller leaves it out.
        /// </summary>
        public override Command PartArm(int panelId, int partition = 0, DevicePartition ecopPartition = DevicePartition.Perimeter,
            int userId = 0, string accessCode = null, string commmanId = "000", Guid messageId = new Guid())
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.PartArmCommand(panelId, messageId, userId, ecopPartition);
        }

        /// <summary>
        /// Same shape as PartArm, but it builds ForcePartArmCommand, which the parse table maps
        /// from code "12".
        /// </summary>
        public override Command ForcePartArm(int panelId, int partition = 0, DevicePartition ecopPartition = DevicePartition.Perimeter,
            int userId = 0, string accessCode = null, string commmanId = "000", Guid messageId = new Guid())
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ForcePartArmCommand(panelId, messageId, userId, ecopPartition);
        }

        /// <summary>
        /// Unlike Arm, the disarm command also carries pinCode, which is null when the caller omits
        /// it; the parse code is "K3".
        /// </summary>
        public override Command Disarm(int panelId, int userId = 0, string pinCode = null, string accessCode = null,
            string commmanId = "000", Guid messageId = new Guid())
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.DisarmCommand(panelId, messageId, userId, pinCode);
        }

        /// <summary>
        /// PanelActivationCommand takes messageId before panelId, so the arguments pass through in
        /// the method's own order, along with the serial number.
        /// </summary>
        public override Command PanelActivation(System.Guid messageId, int panelId, string serialNumber)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.PanelActivationCommand(messageId, panelId, serialNumber);
        }


        /// <summary>
        /// This method takes messageId first, but PanelDeactivationCommand takes panelId first, so
        /// the two are swapped on the call; the parse code is "W2".
        /// </summary>
        public override Command PanelDeactivation(System.Guid messageId, int panelId)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.PanelDeactivationCommand(panelId, messageId);
        }

        public override Command AbortRsuProcess(Guid messageId, int panelId)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AbortRsuProcessCommand(panelId, messageId);
        }

        /// <summary>
        /// Builds the "75" command; relatedUserId lands on a property annotated Range(1, 32), and
        /// masterId goes to the DeviceCommand base.
        /// </summary>
        public override Command AddKeyFob(Guid messageId, int panelId, int masterId, int relatedUserId)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AddKeyFobDeviceCommand(panelId, messageId, masterId,
                relatedUserId);
        }

        /// <summary>
        /// This overload and the longer one below both build AddRfInputDeviceCommand (parse code
        /// "79"). This one passes only the device type.
        /// </summary>
        public override Command AddRFInputDevice(Guid messageId, int panelId, int masterId, RfInputDevice deviceType)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AddRfInputDeviceCommand(panelId, messageId, masterId,
                deviceType);
        }

        /// <summary>
        /// Builds AddRfOutputDeviceCommand (parse code "81") with both the output device type and
        /// the partition it belongs to.
        /// </summary>
        public override Command AddRFOutputDevice(Guid messageId, int panelId, int masterId, RfOutputDeviceType deviceType,
                DevicePartition partitionId)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AddRfOutputDeviceCommand(panelId, messageId, masterId,
                deviceType, partitionId);
        }

        /// <summary>
        /// The longer overload also forwards the normally-open flag, the pulse flag and the
        /// universal transmitter type to the same command class.
        /// </summary>
        public override Command AddRFInputDevice(Guid messageId, int panelId, int masterId, RfInputDevice deviceType,
            bool isNormallyOpen, bool isPulseDevice, UniversalTransmitterDeviceType UTtype)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
                .AddRfInputDeviceCommand(panelId, messageId, masterId, deviceType, isNormallyOpen, isPulseDevice, UTtype);
        }

        /// <summary>
        /// Both AddSecurityDevice overloads build AddSecurityDeviceCommand (parse code "71"). This
        /// one adds the normally-open and pulse flags to partition, security mode and chime.
        /// </summary>
        public override Command AddSecurityDevice(Guid messageId, int panelId, int masterId, DevicePartition partitionId,
            DeviceSecurityMode securityMode, bool chime, bool isNormallyOpen, bool isPulseDevice)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
                .AddSecurityDeviceCommand(panelId, messageId, masterId, partitionId, securityMode, chime, isNormallyOpen, isPulseDevice);
        }

        /// <summary>
        /// The shorter overload leaves out the normally-open and pulse flags and lets the command's
        /// six-argument constructor handle them.
        /// </summary>
        public override Command AddSecurityDevice(Guid messageId, int panelId, int masterId, DevicePartition partitionId,
            DeviceSecurityMode securityMode, bool chime)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
                .AddSecurityDeviceCommand(panelId, messageId, masterId, partitionId, securityMode, chime);
        }

        /// <summary>
        /// Like AddSecurityDevice, but it also carries a HardwareDevice type and maps to
        /// AddSecurityDeviceWithDeviceTypeCommand, parse code "70".
        /// </summary>
        public override Command AddSecurityDeviceWithDeviceType(System.Guid messageId, int panelId, int masterId, LORRITOR.Bumblebee.Events.ECOP.Protocol.Enums.HardwareDevice hardwareDeviceType, ElraRa.Infrastructure.Entites.DevicePartition partitionId, LORRITOR.Bumblebee.Common.Types.DeviceSecurityMode securityMode, bool chime, bool isNormallyOpen, bool isPulseDevice)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AddSecurityDeviceWithDeviceTypeCommand(panelId, messageId, masterId, hardwareDeviceType, partitionId, securityMode, chime, isNormallyOpen, isPulseDevice);
        }

        /// <summary>
        /// The shorter overload drops the normally-open and pulse flags, as the matching
        /// AddSecurityDevice overload does.
        /// </summary>
        public override Command AddSecurityDeviceWithDeviceType(System.Guid messageId, int panelId, int masterId, LORRITOR.Bumblebee.Events.ECOP.Protocol.Enums.HardwareDevice hardwareDeviceType, ElraRa.Infrastructure.Entites.DevicePartition partitionId, LORRITOR.Bumblebee.Common.Types.DeviceSecurityMode securityMode, bool chime)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AddSecurityDeviceWithDeviceTypeCommand(panelId, messageId, masterId, hardwareDeviceType, partitionId, securityMode, chime);
        }

        /// <summary>
        /// Unlike the add methods, this one targets an existing deviceId and also carries a bypass
        /// flag; the parse code is "DP".
        /// </summary>
        public override Command ModifySecurityDevice(Guid messageId, int panelId, int masterId, int deviceId, DevicePartition partitionId,
            DeviceSecurityMode securityMode, bool chime, bool bypass)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ModifySecurityDeviceCommand
                (panelId, messageId, masterId, deviceId, partitionId, securityMode, chime, bypass);
        }

        /// <summary>
        /// Builds ModifyTagReaderCommand (parse code "TD"), passing userId, the reader id, six
        /// feature flags and the door-lock id in the method's order.
        /// </summary>
        public override Command ModifyTagReader(Guid messageId, int panelId, int userId, int tagReaderId,
            bool isBeepEnable, bool activateDoorlock, bool fullExitBeepsEnabled, bool isOutdoorMode, bool doorBellEnabled,
            bool loudSosEnabled, int doorlockId)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ModifyTagReaderCommand(panelId, messageId, userId,
                tagReaderId, isBeepEnable, activateDoorlock, fullExitBeepsEnabled, isOutdoorMode, doorBellEnabled,
                loudSosEnabled, doorlockId);
        }

        /// <summary>
        /// Builds AddSirenDeviceCommand, parse code "AS", with only the master id besides the panel
        /// and message ids.
        /// </summary>
        public override Command AddSiren(Guid messageId, int panelId, int masterId)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AddSirenDeviceCommand(panelId, messageId, masterId);
        }

        /// <summary>
        /// Builds AddTagDeviceCommand, parse code "84"; associateUserId is passed as the user the
        /// new tag belongs to.
        /// </summary>
        public override Command AddTag(Guid messageId, int panelId, int masterId, int associateUserId)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AddTagDeviceCommand(panelId, messageId, masterId, associateUserId);
        }

        /// <summary>
        /// Builds the "77" command that ends a device-adding step started for this master id.
        /// </summary>
        public override Command AbortAddDevice(Guid messageId, int panelId, int masterId)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AbortAddDeviceCommand(panelId, messageId, masterId);
        }

        /// <summary>
        /// RemoveDeviceCommand is the class behind six codes in the parse table (76, DS, 80, 72,
        /// ET, 82). Here the DeviceType argument is handed to it along with the device id.
        /// </summary>
        public override Command RemoveDevice(Guid messageId, int panelId, int masterId, DeviceType type, int deviceId)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.RemoveDeviceCommand(panelId, messageId, masterId, type,
                deviceId);
        }

        /// <summary>
        /// Registers the user.
        /// </summary>
        /// <param name="messageId">The message id.</param>
        /// <param name="panelId">The panel id.</param>
        /// <param name="masterId">The user master id. This number will be given by the panel to this user.</param>
        /// <param name="pinCode">The pin code.</param>
        /// <param name="securitylevel">The website security level.</param>
        /// <param name="accessHours">The access hours.</param>
        /// <param name="communityByte1">The community attributes, first 8 flags are here.</param>
        /// <param name="communityByte2">The 4 ( 5 is 4 bits ) last community attributes flags are here.</param>
        /// <param name="videoMonitoringZones">The video monitoring zones.</param>
        /// <param name="homeControlZones">The home control zones.</param>
        /// <param name="restrictedDisarmZones">The restricted disarm zones.</param>
        /// <returns></returns>
        public override Command RegisterUser(Guid messageId, int panelId, int masterId, [Range(1, 32, ErrorMessage = "User Id value must be between 1 and 32")]
            string pinCode, UserSecurityLevel securitylevel, byte accessHours, UserCommand.CommunityByte1 communityByte1,
            UserCommand.CommunityByte2 communityByte2, DevicePartition videoMonitoringZones, DevicePartition homeControlZones, DevicePartition restrictedDisarmZones)
        {
            // All arguments after messageId reach RegisterUserCommand in declaration order, behind
            // panelId and messageId; the parse code is "73".
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.RegisterUserCommand(panelId, messageId, masterId,
                pinCode, securitylevel, accessHours, communityByte1, communityByte2, videoMonitoringZones, homeControlZones, restrictedDisarmZones);
        }

        /// <summary>
        /// ModifyUser takes messageId first and userId second, while ModifyUserCommand wants
        /// panelId, then userId, then messageId; the parse code is "89".
        /// </summary>
        public override Command ModifyUser(Guid messageId, int userId, int panelId, int masterId, string pinCode,
            UserSecurityLevel securitylevel, byte accessHours, LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.UserCommand.CommunityByte1 communityByte1, 
            UserCommand.CommunityByte2 communityByte2, DevicePartition videoMonitoringZones, DevicePartition 
            homeControlZones, DevicePartition restrictedDisarmZones)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ModifyUserCommand(panelId, userId, messageId, masterId,
                pinCode, securitylevel, accessHours, communityByte1, communityByte2, videoMonitoringZones,
                homeControlZones, restrictedDisarmZones);
        }

        /// <summary>
        /// Builds RemoveUserCommand (parse code "74"), removing userId on behalf of masterId.
        /// </summary>
        public override Command RemoveUser(Guid messageId, int panelId, int masterId, int userId)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.RemoveUserCommand(panelId, messageId, masterId, userId);
        }

        /// <summary>
        /// StartVideo and StopVideo take the same arguments and build StartVideoCommand ("VS") and
        /// StopVideoCommand ("ST") for one IPD device id.
        /// </summary>
        public override Command StartVideo(Guid messageId, int panelId, int userId, int ipdDeviceId)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.StartVideoCommand(panelId, messageId, userId,
                ipdDeviceId);
        }

        public override Command StopVideo(Guid messageId, int panelId, int userId, int ipdDeviceId)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.StopVideoCommand(panelId, messageId, userId, ipdDeviceId);
        }

        /// <summary>
        /// The method name differs from the class it builds: EnableCommunityUsersCommand, which the
        /// parse table maps from code "C1".
        /// </summary>
        public override Command AlertCommunityUsers(Guid messageId, int panelId, int masterId)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.EnableCommunityUsersCommand(panelId, messageId, masterId);
        }

        /// <summary>
        /// StopSiren ("91") and Panic ("K4") each carry only the user id besides the panel and
        /// message ids.
        /// </summary>
        public override Command StopSiren(Guid messageId, int panelId, int userId)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.StopSirenCommand(panelId, messageId, userId);
        }

        public override Command Panic(Guid messageId, int panelId, int userId)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.PanicCommand(panelId, messageId, userId);
        }

        /// <summary>
        /// EraseFlash, WriteFrame, VerifyCRC and Boot map to parse codes "EF", "WF", "VC" and "BT";
        /// each names the target processor except WriteFrame, which carries a frame.
        /// </summary>
        public override Command EraseFlash(Guid messageId, int panelId, DeviceTypeProcessor processor)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.EraseFlashCommand(panelId, messageId, processor);
        }

        public override Command WriteFrame(Guid messageId, int panelId, int sequence, int length, byte[] data)
        {
            // sequence, length and data are forwarded as given; this method does not compare
            // length with data.Length.
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.WriteFrameCommand(panelId, messageId, sequence, length,
                data);
        }

        public override Command VerifyCRC(Guid messageId, int panelId, DeviceTypeProcessor processor, string crc, int length)
        {
            // The crc arrives as a string and is passed unchanged with the processor and length.
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.VerifyCRCCommand(panelId, messageId, processor, crc,
                length);
        }

        public override Command Boot(Guid messageId, int panelId, DeviceTypeProcessor processor)
        {
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.BootCommand(panelId, messageId, processor);
        }

        /// <summary>
        /// Will be sent from central station to panel, after panel will send regular handshake.
        /// Panel will remove itself from blacklist.
        /// </summary>
        /// <param name="messageId">The message id.</param>
        /// <param name="panelId">The panel id.</param>
        /// <returns></returns>
        public override Command RemovePanelFromBlackList(System.Guid messageId, int panelId)
        {
            // Builds RemovePanelFromBlackList, which the parse table maps from code "00".
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.RemovePanelFromBlackList(panelId, messageId);
        }

        /// <summary>
        ///  Gets the refesh panel.
        /// </summary>
        /// <param name="panelId">The panel id.</param>
        /// <param name="messageId">The message id.</param>
        /// <param name="userId">Source User Id</param>
        /// <returns></returns>
        public override Command RefreshPanel(int panelId, System.Guid messageId, int userId)
        {
            // Parameters come panelId first here; the command is RefreshCommand, parse code "R0".
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.RefreshCommand(panelId, messageId, userId);
        }

        ///<summary>
        /// Soft Reset a panel
        ///</summary>
        /// <param name="panelId">The panel id.</param>
        /// <param name="correlationId">The correlationId.</param>
        /// <returns></returns>
        public override Command ResetPanel(int panelId, Guid correlationId)
        {
            // Commands.SoftResetCommand resolves within this namespace to the same Commands
            // namespace as the other classes. correlationId fills the place that messageId holds
            // elsewhere, and the parse code is "SR".
            return new Commands.SoftResetCommand(panelId, correlationId);
        }

        /// <summary>
        /// Reset the selected panel to factory default values.
        /// </summary>
        /// <param name="panelId"></param>
        /// <param name="messageId"></param>
        /// <returns></returns>
        public override Command ResetToFactory(int panelId, Guid messageId)
        {
            // Builds ResetToFactoryCommand, which the parse table maps from code "FR".
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ResetToFactoryCommand(panelId, messageId);
        }

        /// <summary>
        /// Gets the release version.
        /// </summary>
        /// <param name="panelId">The panel id.</param>
        /// <param name="messageId"></param>
        public override Command GetReleaseVersion(int panelId, Guid messageId)
        {
            // Builds GetReleaseVersionCommand, which the parse table maps from code "FV".
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.GetReleaseVersionCommand(panelId, messageId);
        }

        public override Command PutScriptFile(int panelId, Guid id, string ftpIp, string userName, string password,
        string ftpPath, string fileSize, string seed)
        {
            // The short PutScriptFile overload sends the FTP address, credentials, path, size and
            // seed; fileSize is a string, and the parse code is "PS".
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.PutScriptFileCommand(panelId, id, ftpIp, userName,
                password,
                ftpPath, fileSize, seed);
        }

        public override Command PutScriptFile(int panelId, Guid id, string ftpIp, string userName, string password,
            string ftpPath, string fileSize, int retries, int timeout, int ftpPort, string seed)
        {
            // The long overload also passes retries, timeout and ftpPort to the same command
            // class.
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.PutScriptFileCommand(panelId, id, ftpIp, userName,
                password,
                ftpPath, fileSize, retries, timeout, ftpPort, seed);
        }

        public override Command SetPanelApn(int panelId, Guid messageId, string apnAddress, string userName,
            string password, string serial, bool sentBySms)
        {
            // Builds SetPanelApnCommand (parse code "AP") with the APN, credentials, serial and
            // the sentBySms flag, in the method's order.
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.SetPanelApnCommand(panelId,
                messageId, apnAddress, userName, password, serial, sentBySms);
        }

        public override Command TestCommand()
        {
            // The parameterless TestCommand is built without a panel or message id.
            return new TestCommand();
        }

        public override Command TestCommand(int panelId, string ecopn)
        {
            // TestCommand's constructor takes the ecopn text before panelId, the reverse of this
            // method.
            return new TestCommand(ecopn, panelId);
        }

        /// <summary>
        /// The pattern has no anchor, so Match finds the first ECOPC anywhere in the input.
        /// Fixed-width groups follow: 3 Length, 2 Manufacturer, 2 Model, 2 Version, 3 Counter, 1
        /// Ack, 8 PanelId, 1 GmtSign, 2 GmtDifference, 12 DateTimeStamp, 1 ProtocolType and 2
        /// CommandCode, 44 characters in all. Singleline lets '.' match newline characters inside
        /// those fields.
        /// </summary>
        private readonly Regex _messageRegex = new Regex(@"(?<Identifier>ECOPC)(?<Length>.{3})(?<Manufacturer>.{2})" +
                @"(?<Model>.{2})(?<Version>.{2})(?<Counter>.{3})(?<Ack>.{1})(?<PanelId>.{8})(?<GmtSign>.{1})(?<GmtDifference>.{2})(?<DateTimeStamp>.{12})(?<ProtocolType>.{1})(?<CommandCode>.{2})",
                RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// 42 is the width from ECOPC through ProtocolType (5+3+2+2+2+3+1+8+1+2+12+1). The header
        /// slice therefore stops just before the two-character command code, and that code is the
        /// first thing in the text given to command.Parse.
        /// </summary>
        private const int HeaderLength = 42;

        /// <summary>
        /// Returns null when the command code is not in the table. It throws when no header is
        /// found, when the length is bad or too large, or when the command's own parsing or
        /// validation fails. On success the command has had its header parsed, then its body, then
        /// Validate called, in that order.
        /// </summary>
        public ECOPCommand Parse(string ecop)
        {
            ECOPCommand command = null;
            try
            {
                // Text before the match is dropped, because the message slice below starts at
                // match.Index.
                Match match = _messageRegex.Match(ecop);
                if (!match.Success)
                {
                    // The second ArgumentException argument is the parameter name, so the raw
                    // input ends up in that slot.
                    throw new ArgumentException("Cant parse message", ecop);
                }

                // Length is three hex digits, so it ranges up to 0xFFF = 4095; any non-hex
                // character makes Int32.Parse throw FormatException.
                int messageLength = Int32.Parse(match.Groups["Length"].Value, System.Globalization.NumberStyles.HexNumber);
                // The 8 equals the five-character ECOPC plus the three-character Length field, so
                // the declared Length covers the characters after those two fields. For example,
                // Length "02C" (44) yields a 52-character slice from the match start. Characters
                // beyond it are ignored, and a Length past the end of the input makes Substring
                // throw ArgumentOutOfRangeException.
                string ecop2 = ecop.Substring(match.Index, messageLength + 8);
                string commandCode = match.Groups["CommandCode"].Value;
                // An unknown code gives null, and then the header and body are neither parsed nor
                // validated.
                command = LoadCommand(commandCode);
                if (command != null)
                {
                    // A slice shorter than HeaderLength makes this Substring throw. For example,
                    // Length "010" gives a 24-character slice, short of the 42 the header needs.
                    command.Header.Parse(ecop2.Substring(0, HeaderLength));
                    command.Parse(ecop2.Substring(HeaderLength));
                    // Validate the parsed command
                    command.Validate();
                }
                return command;

            }
            catch (Exception ex)
            {
                // Any exception from the steps above leaves Parse here, so no command is returned
                // once a step has failed.
                throw ex;
            }
        }

        /// <summary>
        /// Maps a command code to a new, empty instance of its class, or to null when the code is
        /// not listed.
        /// </summary>
        private ECOPCommand LoadCommand(string commandCode)
        {
            // The table uses the default string comparer, so codes match case-sensitively.
            if (!GetCommandCodes.ContainsKey(commandCode))
            {
                return null;
            }
            // Type.GetType resolves the namespace-qualified name without an assembly qualifier.
            // The first constructor that reflection returns is invoked with no arguments, so the
            // lookup relies on that being the parameterless constructor that the command classes
            // declare first.
            return (ECOPCommand)Type.GetType(GetCommandCodes[commandCode]).GetConstructors(BindingFlags.NonPublic |
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static)[0].Invoke(new System.Object[0]);
        }

        /// <summary>
        /// Static, so one table serves every factory instance; it stays null until GetCommandCodes
        /// is first read.
        /// </summary>
        private static Dictionary<string, string> _commandCodes = null;

        /// <summary>
        /// Builds the table on first read and returns the same dictionary afterwards.
        /// </summary>
        public Dictionary<string, string> GetCommandCodes
        {
            get
            {
                if (_commandCodes == null)
                {
                    _commandCodes = GetCodes();
                }

                return _commandCodes;
            }
        }

        /// <summary>
        /// Values are full type names that LoadCommand resolves at parse time, so a renamed or
        /// moved class must be updated here too. One class may sit under several codes, as
        /// RemoveDeviceCommand does.
        /// </summary>
        private static Dictionary<string,string> GetCodes()
        {
            // A repeated key makes this collection initializer throw ArgumentException on first
            // use, so every new code must differ from those already listed. The ZU entry names a
            // class directly under the Protocol namespace rather than Protocol.Commands.
            return new Dictionary<string, string>()
            {
                {"77", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AbortAddDeviceCommand" },
                {"K1", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ArmCommand" },
                {"BT", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.BootCommand" },
                {"", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.DeviceCommand" },
                {"K3", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.DisarmCommand" },
                {"C1", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.EnableCommunityUsersCommand" },
                {"EF", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.EraseFlashCommand" },
                {"11", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ForceArmCommand" },
                {"12", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ForcePartArmCommand" },
                {"FV", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.GetReleaseVersionCommand" },
                {"DP", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ModifySecurityDeviceCommand" },
                {"TD", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ModifyTagReaderCommand" },
                {"89", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ModifyUserCommand" },
                {"W1", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.PanelActivationCommand" },
                {"W2", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.PanelDeactivationCommand" },
                {"K4", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.PanicCommand" },
                {"K2", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.PartArmCommand" },
                {"PS", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.PutScriptFileCommand" },
                {"R0", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.RefreshCommand" },
                {"71", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AddSecurityDeviceCommand" },
                {"70", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AddSecurityDeviceWithDeviceTypeCommand" },
                {"73", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.RegisterUserCommand" },
                {"75", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AddKeyFobDeviceCommand" },
                {"79", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AddRfInputDeviceCommand" },
                {"81", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AddRfOutputDeviceCommand" },
                {"76", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.RemoveDeviceCommand" },
                {"DS", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.RemoveDeviceCommand" },
                {"80", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.RemoveDeviceCommand" },
                {"72", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.RemoveDeviceCommand" },
                {"ET", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.RemoveDeviceCommand" },
                {"82", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.RemoveDeviceCommand" },
                {"00", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.RemovePanelFromBlackList" },
                {"74", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.RemoveUserCommand" },
                {"84", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AddTagDeviceCommand" },
                {"91", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.StopSirenCommand" },
                {"VS", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.StartVideoCommand" },
                {"ST", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.StopVideoCommand" },
                {"VC", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.VerifyCRCCommand" },
                {"WF", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.WriteFrameCommand" },
                {"AS", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AddSirenDeviceCommand" },
                {"AP", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.SetPanelApnCommand" },
                {"SR", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.SoftResetCommand" },
                {"52", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.SmartPlugCommand" },
                {"ZC", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.StartZWaveCommand" },
                {"ZL", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.LearnZWaveDeviceCommand" },
                {"ZR", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.RunScenarioCommand" },
                {"ZS", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.UpdateScenarioCommand" },
                {"ZU", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.GetAllScenariosCommand" },
                {"FR", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ResetToFactoryCommand" },
                {"ZM", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ZWaveMaintenanceCommand" },

                { "RD", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.DeleteRuleCommand" },

                { "RU", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.UpdateRuleStatusCommand" },
                { "RE", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ExecuteRuleCommand" },
                { "RA", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AddRuleCommand" },
                { "RM", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ModifyRuleCommand" },
                {"TZ", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ModifyPanelTimeZoneDataCommand" },
                {"CU", "LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.SetPanelConfigurationsCommand" }
            };
        }

        public override Command SendTextCommand(int panelId, string commandText, string commandCode, int userId = 0, Guid messageId = new Guid())
        {
            // Builds a command from the NonProtocolCommands namespace rather than an ECOP command
            // class; the caller supplies both the text and its command code.
            return new LORRITOR.Bumblebee.Commands.NonProtocolCommands.SendTextCommand(panelId, messageId, userId, commandText, commandCode);
        }
        /// <summary>
        /// Devices the diagnostics configuration command.
        /// </summary>
        /// <param name="panelId">The panel id.</param>
        /// <param name="deviceSubType">Type of the device sub.</param>
        /// <param name="logSettings">The log settings.</param>
        /// <param name="logModule">The log module.</param>
        /// <param name="logSeverity">The log severity.</param>
        /// <param name="telemetrySettings">The telemetry settings.</param>
        /// <param name="interval">The interval.</param>
        /// <param name="deviceId">Id of the device.</param>
        /// <param name="numberOfIntervals">The number of intervals.</param>
        /// <param name="commmanId">The commman id.</param>
        /// <param name="messageId">The message id.</param>
        /// <returns></returns>
        public override Command DeviceDiagnosticsConfigurationCommand(int panelId,
            FamilyDeviceType deviceSubType,
            DiagnosticSettings logSettings, string logModule, int logSeverity, DiagnosticSettings telemetrySettings,
            int interval, int deviceId, int numberOfIntervals, string commmanId = "000", Guid messageId = new Guid())
        {
            // DeviceDiagnosticsConfigurationCommand takes deviceSubType before messageId and
            // deviceId before the settings, so the arguments are reordered from the method's
            // parameter order.
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.DeviceDiagnosticsConfigurationCommand(panelId, deviceSubType, messageId,
                deviceId, logSettings, logModule, logSeverity, telemetrySettings, interval, numberOfIntervals);
        }

        /// <summary>
        /// Devices the diagnostics retrieval command.
        /// </summary>
        /// <param name="panelId">The panel id.</param>
        /// <param name="deviceSubType">Type of the device sub.</param>
        /// <param name="deviceId">Id of the device.</param>
        /// <param name="informationTypeFlags">The information type flags.</param>
        /// <param name="commmanId">The commman id.</param>
        /// <param name="messageId">The message id.</param>
        /// <returns></returns>
        public override Command DeviceDiagnosticsRetrievalCommand(int panelId, FamilyDeviceType deviceSubType,
            int deviceId, int informationTypeFlags, string commmanId = "000", Guid messageId = new Guid())
        {
            // As with the configuration command, messageId moves to third place, after panelId and
            // deviceSubType, ahead of deviceId and the flags.
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.DeviceDiagnosticsRetrievalCommand(panelId, deviceSubType,
                messageId, deviceId, informationTypeFlags);
        }

        public override Command DeleteRuleCommand(int panelId, int protocolVersion,
            int retryNumber, int totalpackets, int currentPacket, int ruleId, Guid messageId = new Guid())
        {
            // Builds DeleteRuleCommand (parse code "RD"). The packet fields go to the constructor
            // as protocol version, retry number, total packets, then current packet, followed by
            // the rule id.
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.DeleteRuleCommand(panelId, messageId, protocolVersion, retryNumber, totalpackets, currentPacket, ruleId);
        }

        public override Command ExecuteRuleCommand(int panelId, int protocolVersion,
            int retryNumber, int totalpackets, int currentPacket, int ruleId, int actionCode, Guid messageId = new Guid())
        {
            // Builds ExecuteRuleCommand (parse code "RE") with the same packet fields as
            // DeleteRule, plus an action code after the rule id.
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ExecuteRuleCommand(panelId, messageId, protocolVersion, retryNumber, totalpackets, currentPacket, ruleId, actionCode);
        }

        public override Command UpdateRuleStatusCommand(int panelId, int protocolVersion,
            int retryNumber, int totalpackets, int currentPacket, int ruleId, int actionCode, Guid messageId = new Guid())
        {
            // Builds UpdateRuleStatusCommand (parse code "RU") with the same argument layout as
            // ExecuteRule.
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.UpdateRuleStatusCommand(panelId, messageId, protocolVersion, retryNumber, totalpackets, currentPacket, ruleId, actionCode);
        }

        public override BaseFragmentCommand ModifyRuleCommand(int panelId, int protocolVersion,
            int retryNumber, int totalPackets, int currentPacket, string payload, Guid messageId = new Guid())
        {
            // ModifyRule and AddRule return BaseFragmentCommand. For these constructors
            // currentPacket goes before totalPackets, then the payload string; the parse code here
            // is "RM".
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ModifyRuleCommand(panelId, messageId, protocolVersion, retryNumber, currentPacket, totalPackets, payload);
        }

        public override BaseFragmentCommand AddRuleCommand(int panelId, int protocolVersion,
            int retryNumber, int totalPackets, int currentPacket, string payload, Guid messageId = new Guid())
        {
            // Builds AddRuleCommand (parse code "RA") with the same argument order as ModifyRule.
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.AddRuleCommand(panelId, messageId, protocolVersion, retryNumber, currentPacket, totalPackets, payload);
        }

        public override ModifyPanelTimeZoneDataCommand ModifyPanelTimeZoneDataCommand(int panelId, int protocolVersion, int retryNumber, int totalPackets, int currentPacket, int olsonId,
            int timeZoneOffset, int dayLightSaveOffset, DateTime changeDate, TimeZoneOperationType opertionType, TimeZoneCommandOriginType origin, Guid messageId = new Guid())
        {
            // Returns the concrete ModifyPanelTimeZoneDataCommand (parse code "TZ"), passing
            // currentPacket before totalPackets, then the Olson id, both offsets, the change date,
            // the operation type and the origin.
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.ModifyPanelTimeZoneDataCommand(panelId, messageId, protocolVersion, retryNumber, currentPacket, totalPackets, olsonId, 
                timeZoneOffset, dayLightSaveOffset, changeDate, opertionType, origin);
        }

        public override Command SetPanelConfigurationsCommand(int panelId, int userId, int parametersCount, string payload, Guid messageId = new Guid())
        {
            // Builds SetPanelConfigurationsCommand (parse code "CU"); parametersCount is passed
            // alongside the payload and is not checked against it here.
            return new LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands.SetPanelConfigurationsCommand(panelId, messageId, userId, parametersCount, payload);

        }
    }
}
