/*
 * Carries the arguments of the "DP" device command: the device id, its partition, its security
 * mode and two on/off settings. The constructor passes the panel, message and user ids with the
 * code to DeviceCommand and stores the rest, and the formatter attributes give each argument its
 * position and width.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using ElraRa.Infrastructure.Entites;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class ModifySecurityDeviceCommand : DeviceCommand
    {
        /// <summary>
        /// Written as two zero-padded digits, so device 7 becomes "07".
        /// </summary>
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        public int DeviceId { get; set; }

        [EnumArgumentFormatter(2, 3, typeof(DevicePartition), "{0:d3}")]
        public DevicePartition DevicePartition { get; set; }

        [EnumArgumentFormatter(3, 2, typeof(SecurityMode), "{0:d2}")]
        public DeviceSecurityMode SecurityMode { get; set; }

        /// <summary>
        /// Chime and Bypass each take a single character, at positions 4 and 5.
        /// </summary>
        [BoolArgumentFormatter(4, 1)]
        public bool Chime { get; set; }

        [BoolArgumentFormatter(5, 1)]
        public bool Bypass { get; set; }

        protected internal ModifySecurityDeviceCommand()
        {
        }

        protected internal ModifySecurityDeviceCommand(int panelId, Guid messageId,
            int userId, int deviceId, DevicePartition partition, DeviceSecurityMode securityMode, bool chime, bool bypass)
            : base(panelId, messageId, "DP", userId)
        {
            DeviceId = deviceId;
            DevicePartition = partition;
            SecurityMode = securityMode;
            Chime = chime;
            Bypass = bypass;
        }
    }
}
