/*
 * Builds the P5 program command from three fields: an action, a two-digit number and a nine-digit
 * phone number. The first argument of each formatter attribute gives the field's position and the
 * second its width, and each validator bounds its number so it fits that width.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.ProgramCommands
{
    [Serializable]
    public class SYSANOCentralCallIncomingInformation : TordaNixCommand
    {
        // P5 1xAA 2xNN 9xNN
        protected internal SYSANOCentralCallIncomingInformation(string accessCode, ProgramActionType action, int number, int phoneNumber)
            : base(accessCode)
        {
            Action = action;
            Number = number;
            PhoneNumber = phoneNumber;
        }

        public override string CommandCode => "P5";

        [EnumArgumentFormatter(1, 1, typeof(ProgramActionType), "{0:d1}")]
        public ProgramActionType Action { get; protected set; }

        [NumberArgumentFormatter(2, 2, "{0:d2}")]
        [RangeIntegerValidator(0, 99)]
        public int Number { get; protected set; }

        /// <summary>
        /// Nine digits fit in an int, whose maximum is 2147483647. Zero padding keeps the width, so
        /// 12345 is written as 000012345.
        /// </summary>
        [NumberArgumentFormatter(3, 9, "{0:d9}")]
        [RangeIntegerValidator(0, 999999999)]
        public int PhoneNumber { get; protected set; }
    }
}
