/*
 * Builds the "TG" command, which starts a reception test. It carries a sequence id, written as
 * eight uppercase hex digits, and a sample count.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

namespace LORRITOR.Bumblebee.Commands.EHCP_Protocol.Commands.Validation
{
    [System.Serializable]
    public class EhcpGsmReceptionTestStart : TordaNixCommand
    {
        protected internal EhcpGsmReceptionTestStart(string accessCode, uint sequenceId, int numberOfSamples)
            : base(accessCode)
        {
            SequenceId = sequenceId;
            NumberOfSamples = numberOfSamples;
        }

        public override string CommandCode { get { return "TG"; } }

        [NumberArgumentFormatter(Position = 1, Length = 8, Format = "{0:X8}", IsHex = false)]
        [RangeIntegerValidator(0, 4294967295)]
        public uint SequenceId { get; set; }

        /// <summary>
        /// The sample count must be 1 to 18 and is zero-padded to two digits, so 7 becomes 07.
        /// </summary>
        [NumberArgumentFormatter(Position = 2, Length = 2, Format = "{0:d2}", IsHex = false)]
        [RangeIntegerValidator(1, 18)]
        public int NumberOfSamples { get; set; }
    }
}
