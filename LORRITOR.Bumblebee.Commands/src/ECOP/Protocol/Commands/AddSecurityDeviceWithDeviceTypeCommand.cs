/*
 * Builds the code "70" command that enrols a security device together with its hardware device
 * type. Apart from the extra first argument, it carries the same partition, security mode, chime
 * and contact flags as AddSecurityDeviceCommand, which are numbered 2 to 6 here. The short
 * constructor sends both contact flags as false, and the long one takes them from the caller.
 */
using System;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Formatters;
using ElraRa.Infrastructure.Entites;
using LORRITOR.Bumblebee.Events.ECOP.Protocol.Enums;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class AddSecurityDeviceWithDeviceTypeCommand : DeviceCommand
    {

        /// <summary>
        /// The hardware device type uses a string-enum formatter, not the numeric enum formatters
        /// used for partition and security mode.
        /// </summary>
        [StringEnumArgumentFormatter(1, 2, typeof(HardwareDevice))]
        public HardwareDevice HardwareDeviceType { get; set; }

        [EnumArgumentFormatter(2, 3, typeof(DevicePartition), "{0:d3}")]
        public DevicePartition PartitionId { get; set; }


        [EnumArgumentFormatter(3, 2, typeof(SecurityMode), "{0:d2}")]
        public DeviceSecurityMode SecurityMode { get; set; }


        [BoolArgumentFormatter(4, 1)]
        public bool Chime { get; set; }


        [BoolArgumentFormatter(5, 1)]
        public bool IsNormallyOpen { get; set; }


        [BoolArgumentFormatter(6, 1)]
        public bool IsPulseDevice { get; set; }


        protected internal AddSecurityDeviceWithDeviceTypeCommand()
        {

        }

        /// <summary>
        /// Short form: IsNormallyOpen and IsPulseDevice are sent as false.
        /// </summary>
        protected internal AddSecurityDeviceWithDeviceTypeCommand(int panelId, Guid id, int masterId, HardwareDevice hardwareDeviceType, DevicePartition partitionId, DeviceSecurityMode securityMode, bool chime)
            : base(panelId, id, "70", masterId)
        {
            HardwareDeviceType = hardwareDeviceType;
            PartitionId = partitionId;
            SecurityMode = securityMode;
            Chime = chime;
            IsNormallyOpen = false;
            IsPulseDevice = false;
        }

        /// <summary>
        /// Full form with the same "70" code. All six values come from the caller.
        /// </summary>
        protected internal AddSecurityDeviceWithDeviceTypeCommand(int panelId, Guid id, int masterId, HardwareDevice hardwareDeviceType, DevicePartition partitionId, DeviceSecurityMode securityMode, bool chime, bool isNormallyOpen, bool isPulseDevice)
            : base(panelId, id, "70", masterId)
        {
            HardwareDeviceType = hardwareDeviceType;
            PartitionId = partitionId;
            SecurityMode = securityMode;
            Chime = chime;
            IsNormallyOpen = isNormallyOpen;
            IsPulseDevice = isPulseDevice;
        }

        public override string ToString()
        {
            // The summary lists the values in the same order as their argument numbers, from
            // hardware type to pulse flag.
            return string.Format("Hardware Device Type: {0}; Partition ID: {1}; Security Mode: {2}; Chime: {3}; Is Normally Open: {4}; Is Pulse Device: {5};",
                 HardwareDeviceType, PartitionId, SecurityMode, Chime, bool.Parse(IsNormallyOpen.ToString()), bool.Parse(IsPulseDevice.ToString()));
        }
    }
}
