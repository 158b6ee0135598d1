/*
 * Builds the P4 program command for a user entry from seven fields: the action, the user, its
 * type, a temporary access number, a controller type, a code and a password. The constructor
 * stores its arguments unchanged in properties whose attributes fix each field's position, width
 * and allowed range. The enum fields carry no validator and are written as their numeric value in
 * one digit.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.ProgramCommands
{
    [Serializable]
    public class SYSANOCentralUserInformation : TordaNixCommand
    {
        // P4 1xAA 2xUU 1xTT 3xZZZ 1xCC 4xcccc 4xssss
        protected internal SYSANOCentralUserInformation(string accessCode, ProgramActionType action, int userId, UserType userType, int tempAccessNumber, ControllerType controllerType, int code, int password)
            : base(accessCode)
        {
            Action = action;
            UserId = userId;
            UserType = userType;
            TempAccessNumber = tempAccessNumber;
            ControllerType = controllerType;
            Code = code;
            Password = password;
        }

        public override string CommandCode => "P4";

        [EnumArgumentFormatter(1, 1, typeof(ProgramActionType), "{0:d1}")]
        public ProgramActionType Action { get; protected set; }

        [NumberArgumentFormatter(2, 2, "{0:d2}")]
        [RangeIntegerValidator(0, 99)]
        public int UserId { get; protected set; }

        [EnumArgumentFormatter(3, 1, typeof(UserType), "{0:d1}")]
        public UserType UserType { get; protected set; }

        /// <summary>
        /// The validator here takes the extra bounds 255, 999, 999 instead of a single upper limit.
        /// Whatever values those bounds admit, the d3 format writes any value below 1000 as three
        /// digits, so 42 is written as 042.
        /// </summary>
        [NumberArgumentFormatter(4, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 255, 999, 999)]
        public int TempAccessNumber { get; protected set; }

        [EnumArgumentFormatter(5, 1, typeof(ControllerType), "{0:d1}")]
        public ControllerType ControllerType { get; protected set; }

        /// <summary>
        /// Code and Password are both four digits with range 0–9999, so 42 is written as 0042.
        /// </summary>
        [NumberArgumentFormatter(6, 4, "{0:d4}")]
        [RangeIntegerValidator(0, 9999)]
        public int Code { get; protected set; }

        [NumberArgumentFormatter(7, 4, "{0:d4}")]
        [RangeIntegerValidator(0, 9999)]
        public int Password { get; protected set; }
    }
}
