/*
 * Builds the "TA" command from an access code and three numbers. On each property, the formatter
 * attribute sets the argument's position, fixed width and format string, and the validator
 * attribute sets its allowed range.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

namespace LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Maintenance
{
    [System.Serializable]
    public class EhcpActivitySensorTestStart : TordaNixCommand
    {
        protected internal EhcpActivitySensorTestStart(string accessCode, uint testSequenceId, int deviceId, int testTimeOut)
            : base(accessCode)
        {
            SequenceId = testSequenceId;
            DeviceId = deviceId;
            TestTimeOut = testTimeOut;
        }

        public override string CommandCode { get { return "TA"; } }

        /// <summary>
        /// The {0:X8} format gives eight uppercase hex digits, so 255 is written as 000000FF. The
        /// range covers the whole uint.
        /// </summary>
        [NumberArgumentFormatter(Position = 1, Length = 8, Format = "{0:X8}", IsHex = false)]
        [RangeIntegerValidator(0, 4294967295)]
        public uint SequenceId { get; set; }

        [NumberArgumentFormatter(Position = 2, Length = 3, Format = "{0:d3}", IsHex = false)]
        [RangeIntegerValidator(1, 999)]
        public int DeviceId { get; set; }

        /// <summary>
        /// The timeout must be 1 to 300 and is padded to three digits, so 5 is written as 005.
        /// </summary>
        [NumberArgumentFormatter(Position = 3, Length = 3, Format = "{0:d3}", IsHex = false)]
        [RangeIntegerValidator(1, 300)]
        public int TestTimeOut { get; set; }
    }
}
