/*
 * Builds the P7 program command that ties a tag to a user. It carries an action, a two-digit tag
 * id, a two-digit user id and a 25-digit serial number, in that field order.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.ProgramCommands
{
    [Serializable]
    public class SYSANOProgramInformationTags : TordaNixCommand
    {
        // P7 1xAA 2xNN 2xUU 25xNN
        protected internal SYSANOProgramInformationTags(string accessCode, ProgramActionType action, int tagId, int userId, string serialNumber)
            : base(accessCode)
        {
            Action = action;
            TagId = tagId;
            UserId = userId;
            SerialNumber = serialNumber;
        }

        public override string CommandCode => "P7";

        [EnumArgumentFormatter(1, 1, typeof(ProgramActionType), "{0:d1}")]
        public ProgramActionType Action { get; protected set; }

        /// <summary>
        /// TagId and UserId share the 0–99 range, so tag 3 for user 12 goes out as 03 and 12.
        /// </summary>
        [NumberArgumentFormatter(2, 2, "{0:d2}")]
        [RangeIntegerValidator(0, 99)]
        public int TagId { get; protected set; }

        [NumberArgumentFormatter(3, 2, "{0:d2}")]
        [RangeIntegerValidator(0, 99)]
        public int UserId { get; protected set; }

        /// <summary>
        /// A string checked by regex rather than a number, because 25 digits would overflow long.
        /// An input such as 0000000000000000000000001 keeps its leading zeros.
        /// </summary>
        [StringArgumentFormatter(4, 25)]
        [RegexValidator("^[0-9]{25}$")]
        public string SerialNumber { get; protected set; }
    }
}
