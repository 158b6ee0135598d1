/*
 * Builds the "CL" command, which carries a sequence id, a device id and a one-digit command value.
 * The formatter attributes fix their positions and widths, and the validators fix their ranges.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

namespace LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Validation
{
    [System.Serializable]
    public class EhcpControlLockStatus : TordaNixCommand
    {
        protected internal EhcpControlLockStatus(string accessCode, uint seqId, int deviceId, int command)
            : base(accessCode)
        {
            SequenceId = seqId;
            DeviceId = deviceId;
            Command = command;
        }

        public override string CommandCode { get { return "CL"; } }

        /// <summary>
        /// Zero fails validation here, unlike the sequence ids of the other test commands. The
        /// value is written as eight uppercase hex digits.
        /// </summary>
        [NumberArgumentFormatter(Position = 1, Length = 8, Format = "{0:X8}", IsHex = false)]
        [RangeIntegerValidator(minimum: 1, maximum: 4294967295)]
        public uint SequenceId { get; set; }

        [NumberArgumentFormatter(Position = 2, Length = 2, Format = "{0:d2}", IsHex = false)]
        [RangeIntegerValidator(1, 20)]
        public int DeviceId { get; set; }

        /// <summary>
        /// Only 0 or 1 pass validation, and the value is written as a single digit.
        /// </summary>
        [NumberArgumentFormatter(Position = 3, Length = 1, Format = "{0}", IsHex = false)]
        [RangeIntegerValidator(0, 1)]
        public int Command { get; set; }
    }
}
