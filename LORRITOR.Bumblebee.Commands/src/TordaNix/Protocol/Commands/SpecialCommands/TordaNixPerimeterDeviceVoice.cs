/*
 * Base for command 94, which carries a ChangeStatusType status written as a one-digit numeric
 * value at position 1. DeviceId is left abstract, so each concrete subclass must declare it and
 * attach its own formatting.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.SpecialCommands
{
    [Serializable]
    public abstract class TordaNixPerimeterDeviceVoice : TordaNixCommand
    {
        protected internal TordaNixPerimeterDeviceVoice(string accessCode, ChangeStatusType status)
            : base(accessCode)
        {
            Status = status;
        }

        public override string CommandCode => "94";

        public abstract int DeviceId { get; protected set; }

        [EnumArgumentFormatter(1, 1, typeof(ChangeStatusType), "{0:d1}")]
        public ChangeStatusType Status { get; protected set; }
    }
}
