/*
 * Builds the "BT" command that boots the selected panel processor. The processor is its only
 * argument and, like the class, is marked for data-contract serialization.
 */
using System;
using System.Runtime.Serialization;

using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    [DataContract]
    public class BootCommand : ECOPCommand
    {
        [DataMember]
        [EnumArgumentFormatter(1,2,typeof(DeviceTypeProcessor),"{0:d2}")]
        public DeviceTypeProcessor Processor { get; set; }

        protected internal BootCommand()
        {
            
        }

        protected internal BootCommand(int panelId, Guid id, DeviceTypeProcessor processor)
            : base(panelId, "BT", id)
        {
            Processor = processor;

        }
    }    
}
