/*
 * Builds the P6 program command with the same three fields as P5: an action, a two-digit number
 * and a nine-digit phone number, each placed and sized by its formatter attribute.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.ProgramCommands
{
    [Serializable]
    public class SYSANOCentralCallOutcomingInformation : TordaNixCommand
    {
        // P6 1xAA 2xNN 9xNN
        protected internal SYSANOCentralCallOutcomingInformation(string accessCode, ProgramActionType action, int number, int phoneNumber)
            : base(accessCode)
        {
            Action = action;
            Number = number;
            PhoneNumber = phoneNumber;
        }

        public override string CommandCode => "P6";

        /// <summary>
        /// The d1 format writes the enum's underlying integer, so a member whose value is 1 goes
        /// out as the single character 1. There is no validator on this field.
        /// </summary>
        [EnumArgumentFormatter(1, 1, typeof(ProgramActionType), "{0:d1}")]
        public ProgramActionType Action { get; protected set; }

        /// <summary>
        /// Values 0–99 are padded to two characters, so 4 becomes 04.
        /// </summary>
        [NumberArgumentFormatter(2, 2, "{0:d2}")]
        [RangeIntegerValidator(0, 99)]
        public int Number { get; protected set; }

        [NumberArgumentFormatter(3, 9, "{0:d9}")]
        [RangeIntegerValidator(0, 999999999)]
        public int PhoneNumber { get; protected set; }
    }
}
