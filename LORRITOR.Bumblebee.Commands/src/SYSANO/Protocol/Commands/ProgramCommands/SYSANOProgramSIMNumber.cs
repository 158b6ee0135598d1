/*
 * Builds the PS command, which sets a SIM number as one ten-digit field.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.ProgramCommands
{
    [Serializable]
    public class SYSANOProgramSIMNumber : TordaNixCommand
    {
        // PS 10xNN
        protected internal SYSANOProgramSIMNumber(string accessCode, long simNumber)
            : base(accessCode)
        {
            SIMNumber = simNumber;
        }

        public override string CommandCode => "PS";

        /// <summary>
        /// A long because 9999999999 exceeds the int maximum of 2147483647. The d10 format pads
        /// shorter values, so 612345678 becomes 0612345678.
        /// </summary>
        [NumberArgumentFormatter(1, 10, "{0:d10}")]
        [RangeLongIntegerValidator(0, 9999999999)]
        public long SIMNumber { get; protected set; }
    }
}
