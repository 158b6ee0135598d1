/*
 * Builds the code "81" command that adds an RF output device for a master user. It sends the
 * output device type and the partition it belongs to, after the MasterId held by DeviceCommand.
 */
using System;

using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Formatters;
using ElraRa.Infrastructure.Entites;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class AddRfOutputDeviceCommand : DeviceCommand
    {
        [EnumArgumentFormatter(1, 2, typeof(RfOutputDeviceType), "{0:X2}",System.Globalization.NumberStyles.HexNumber)]
        public RfOutputDeviceType DeviceType { get; set; }

        /// <summary>
        /// The partition uses the decimal format "{0:d3}", not the hexadecimal format used for
        /// DeviceType.
        /// </summary>
        [EnumArgumentFormatter(2, 3, typeof(DevicePartition), "{0:d3}")]
        public DevicePartition PartitionId { get; set; }
        

        protected internal AddRfOutputDeviceCommand()
        {
        }

        /// <summary>
        /// There is only one full constructor, so callers must always supply both the device type
        /// and the partition.
        /// </summary>
        protected internal AddRfOutputDeviceCommand(int panelId, Guid id, int masterId, RfOutputDeviceType deviceType, DevicePartition partitionId) : base(panelId, id, "81", masterId)
        {
            DeviceType = deviceType;
            PartitionId = partitionId;
            
        }
       
        public override string ToString()
        {
            return string.Format("DeviceType: {0}; PartitionId: {1}; ", DeviceType, PartitionId);
        }
    }    
}
