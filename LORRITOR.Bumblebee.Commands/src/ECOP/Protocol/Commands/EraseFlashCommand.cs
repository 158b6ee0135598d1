/*
 * Builds the "EF" command that erases flash on the selected processor. It has the same shape as
 * BootCommand and differs only in its code.
 */
using System;
using System.Runtime.Serialization;

using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    [DataContract]
    public class EraseFlashCommand : ECOPCommand
    {
        [DataMember]
        [EnumArgumentFormatter(1, 2, typeof(DeviceTypeProcessor), "{0:d2}")]
        public DeviceTypeProcessor Processor { get; set; }

        protected internal EraseFlashCommand()
        {

        }

        protected internal EraseFlashCommand(int panelId, Guid id, DeviceTypeProcessor processor)
            : base(panelId, "EF", id)
        {
            Processor = processor;

        }
    }
}
