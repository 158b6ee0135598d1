/*
 * Turns panel commands into a single ASCII message and converts commands to and from bytes.
 * ToEcopn writes the header text and then the body that the base Command makes in ToServerString.
 * It then inserts a three-digit hex length right after the header name and ends with "!" and a
 * four-character checksum field. SerializeToBytes and Deserialize use BinaryFormatter, and
 * Deserialize resolves types through CommandBinder. The KnownType list registers the subclasses
 * for data-contract serialization. PanelId, ToEcopn and CalculateLength all read Header, so a
 * usable header must be in place before they are called.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using LORRITOR.Bumblebee.Common;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands;
using ElraRa.Infrastructure.Enums;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol
{
    [Serializable]
    [DataContract]
    [KnownType(typeof (AbortRsuProcessCommand))]
    [KnownType(typeof (AbortAddDeviceCommand))]
    [KnownType(typeof (DeviceCommand))]
    [KnownType(typeof (AddKeyFobDeviceCommand))]
    [KnownType(typeof (AddRfInputDeviceCommand))]
    [KnownType(typeof (AddSecurityDeviceWithDeviceTypeCommand))]
    [KnownType(typeof (AddSecurityDeviceCommand))]
    [KnownType(typeof (AddSirenDeviceCommand))]
    [KnownType(typeof (AddTagDeviceCommand))]
    [KnownType(typeof (ArmCommand))]
    [KnownType(typeof (BootCommand))]
    [KnownType(typeof (DisarmCommand))]
    [KnownType(typeof (EnableCommunityUsersCommand))]
    [KnownType(typeof (EraseFlashCommand))]
    [KnownType(typeof (PanelActivationCommand))]
    [KnownType(typeof (PanelDeactivationCommand))]
    [KnownType(typeof (PanicCommand))]
    [KnownType(typeof (RefreshCommand))]
    [KnownType(typeof (RegisterUserCommand))]
    [KnownType(typeof (RemoveDeviceCommand))]
    [KnownType(typeof (RemoveUserCommand))]
    [KnownType(typeof (StartVideoCommand))]
    [KnownType(typeof (StopSirenCommand))]
    [KnownType(typeof (StopVideoCommand))]
    [KnownType(typeof (VerifyCRCCommand))]
    [KnownType(typeof (WriteFrameCommand))]
    [KnownType(typeof (PutScriptFileCommand))]
    [KnownType(typeof (GetReleaseVersionCommand))]
    [KnownType(typeof (SetPanelApnCommand))]
    [KnownType(typeof (AddRfOutputDeviceCommand))]
    [KnownType(typeof (ResetToFactoryCommand))]
    [KnownType(typeof (StartZWaveCommand))]
    [KnownType(typeof (RunScenarioCommand))]
    [KnownType(typeof (UpdateScenarioCommand))]
    [KnownType(typeof (GetAllScenariosCommand))]
    [KnownType(typeof(ZWaveMaintenanceCommand))]
    [KnownType(typeof(RulesCommand))]
    [KnownType(typeof (DeleteRuleCommand))]
    [KnownType(typeof (ExecuteRuleCommand))]
    [KnownType(typeof (UpdateRuleStatusCommand))]
    [KnownType(typeof (AddRuleCommand))]
    [KnownType(typeof (SetPanelConfigurationsCommand))]
    public abstract class ECOPCommand : Command, IEcopn
    {
        // Backing store for CommandCode. The constructors fill it through Initialize, which skips
        // the two-character check in the setter.
        private string _commandCode = null;

        [CustomValidation(typeof(CommandValidator), "Validate")]
        public ECOPCommandHeader Header { get; set; }

        [StringArgumentFormatter(1, 2)]
        [StringLength(2)]
        public override string CommandCode
        {
            get { return _commandCode; }
            set
            {
                // A null value throws NullReferenceException before the length test. Any length
                // other than two, such as "A" or "ABC", throws ApplicationException and keeps the
                // old code.
                if (value.Length != 2)
                {
                    throw new ApplicationException("Command Code must be 2 char size");
                }

                _commandCode = value;
            }
        }

        [GuidArgumentFormatter(2, 22)]
        public override Guid MessageId { get; set; }

        public override int? ExecuterUserId { get; set; }

        public override int ClientType { get; set; }

        // Reads through the header, so setting Header to null makes this getter throw.
        public override int PanelId
        {
            get { return Header.PanelId; }
        }

        // The parameterless header leaves Name null, so ToEcopn throws until Name is filled in.
        protected internal ECOPCommand()
        {
            Header = new ECOPCommandHeader();
        }

        protected internal ECOPCommand(int panelId, string code, Guid id)
        {
            Header = new ECOPCommandHeader(panelId);
            Initialize(code, id);
        }

        protected internal ECOPCommand(PanelType panelType, int messageNumber,  bool isAck, int panelId,  char messageType, string code, Guid id)
        {
            Header = new ECOPCommandHeader(panelType, messageNumber, isAck, panelId, messageType);
            Initialize(code, id);
        }

        // ASCII encoding turns each non-ASCII character into '?', so the output has one byte per
        // character.
        public virtual byte[] GetBytes()
        {
            return Encoding.ASCII.GetBytes(ToEcopn());
        }

        private void Initialize(string code, Guid id)
        {
            _commandCode = code;
            MessageId = id;
        }

        public string BodyToEcopn()
        {
            var sb = new StringBuilder();

            sb.Append(base.ToServerString());

            return sb.ToString();
        }

        // The body builder already holds header plus body. With a 39-character header (name 5,
        // type 6, number 3, ack 1, panel id 8, offset 3, time 12, type char 1) and a 10-character
        // body, Length is 49, and 49 - 5 + 5 = 49, which ToEcopn writes as hex "031".
        protected virtual int CalculateLength(StringBuilder body)
        {
            return body.Length - Header.Name.Length + 5;
        }

        private static string CalculateCrc()
        {
            return "0000";
        }

        public override string ToPanelMessage()
        {
            return ToEcopn();
        }

        // Serializes the whole object graph of cmd, so every type it reaches must be
        // [Serializable]. The returned array is the full stream content.
        public static byte[] SerializeToBytes(Command cmd)
        {
            var bf = new BinaryFormatter();

            byte[] bytes;
            using (var ms = new System.IO.MemoryStream())
            {
                bf.Serialize(ms, cmd);
                ms.Position = 0;
                bytes = ms.ToArray();
            }

            return bytes;
        }

        // A payload whose root object is not an ECOPCommand throws InvalidCastException at the
        // cast.
        public static ECOPCommand Deserialize(byte[] cmd)
        {
            var bf = new BinaryFormatter { Binder = new CommandBinder() };

            using (var ms = new System.IO.MemoryStream(cmd))
            {
                return (ECOPCommand) bf.Deserialize(ms);
            }
        }

        // The length is computed from header plus body before the length itself and the "!" suffix
        // exist. It is then inserted after the name, giving "ECOPC" + "031" + rest + "!" +
        // checksum.
        public virtual string ToEcopn()
        {
            var sb = new StringBuilder();

            sb.Append(Header.ToEcopn());
            sb.Append(BodyToEcopn());
            sb.Insert(Header.Name.Length, $"{CalculateLength(sb):X3}");
            sb.Append($"!{CalculateCrc()}");

            return sb.ToString();
        }
    }
}
