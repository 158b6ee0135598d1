/*
 * Builds the code "71" command that enrols a security device for a master user. It sends
 * partition, security mode, chime and the normally-open and pulse flags after the MasterId from
 * DeviceCommand. The short constructor covers devices whose contact flags are both false, and the
 * long one takes them from the caller. ToString summarises every setting.
 */
using System;

using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Formatters;
using ElraRa.Infrastructure.Entites;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    /// <summary>
    /// Command to add a security device
    /// </summary>
    [Serializable]
    public class AddSecurityDeviceCommand : DeviceCommand
    {
        /// <summary>
        /// Partition Id
        /// </summary>
        [EnumArgumentFormatter(1, 3, typeof(DevicePartition), "{0:d3}")]
        public DevicePartition PartitionId { get; set; }

        /// <summary>
        /// Security Mode
        /// </summary>
        [EnumArgumentFormatter(2, 2, typeof(SecurityMode), "{0:d2}")]
        public DeviceSecurityMode SecurityMode { get; set; }

        /// <summary>
        /// Chime of the device
        /// </summary>
        [BoolArgumentFormatter(3, 1)]
        public bool Chime { get; set; }

        /// <summary>
        /// Whether device is normally open
        /// </summary>
        [BoolArgumentFormatter(4, 1)]
        public bool IsNormallyOpen { get; set; }

        /// <summary>
        /// Whether device is a pulse device
        /// </summary>
        [BoolArgumentFormatter(5, 1)]
        public bool IsPulseDevice { get; set; }



        /// <summary>
        /// Default construcotr for serializer.
        /// </summary>
        protected internal AddSecurityDeviceCommand()
        {
        }

        /// <summary>
        /// Short form used when only partition, security mode and chime are known. IsNormallyOpen
        /// and IsPulseDevice are both sent as false.
        /// </summary>
        protected internal AddSecurityDeviceCommand(int panelId, Guid id, int masterId, DevicePartition partitionId, DeviceSecurityMode securityMode, bool chime)
            :base(panelId,id,"71",masterId)
        {
            PartitionId = partitionId;
            SecurityMode = securityMode;
            Chime = chime;
            IsNormallyOpen = false;
            IsPulseDevice = false;
        }

       
        /// <summary>
        /// Full form. Both overloads send the same "71" code and the same five values; they differ
        /// only in where the two contact flags come from.
        /// </summary>
        protected internal AddSecurityDeviceCommand(int panelId, Guid id, int masterId, DevicePartition partitionId,DeviceSecurityMode securityMode, bool chime,bool isNormallyOpen, bool isPulseDevice)
            : base(panelId, id, "71", masterId)
        {
            PartitionId = partitionId;
            SecurityMode = securityMode;
            Chime = chime;
            IsNormallyOpen = isNormallyOpen;
            IsPulseDevice = isPulseDevice;
        }

        public override string ToString()
        {
            // Chime is printed directly while the two contact flags pass through a bool round
            // trip. All three appear as True or False.
            return string.Format("Partition ID: {0}; Security Mode: {1}; Chime: {2}; IsNormallyOpen: {3}; IsPulseDevice: {4};", 
                PartitionId, SecurityMode, Chime,bool.Parse(IsNormallyOpen.ToString()),bool.Parse(IsPulseDevice.ToString()));
        }
    }
}
