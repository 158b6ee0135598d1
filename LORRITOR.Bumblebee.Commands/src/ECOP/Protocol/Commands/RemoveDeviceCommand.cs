/*
 * Builds the command that removes a device from a panel. The protocol code is not fixed:
 * GetRemoveCommandCodeByDeviceType picks it from the device type while the base constructor's
 * arguments are evaluated. The same type is mapped through DeviceTypeConvert to the
 * PanelDeviceType argument. The master id, device id and panel device type are written at
 * positions 1, 2 and 3.
 */
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using LORRITOR.Bumblebee.Common;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using ElraRa.Infrastructure.Entites;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class RemoveDeviceCommand : ECOPCommand
    {
        /// <summary>
        /// Written as two zero-padded digits, and the Range attribute allows 1 to 32, so master 3
        /// becomes "03".
        /// </summary>
        [NumberArgumentFormatter(1, 2, "{0:d2}")]
        [Range(1, 32, ErrorMessage = "Master Id value must be between 1 and 32")]
        public int MasterId { get; set; }

        /// <summary>
        /// Written as two zero-padded digits, and the Range attribute here allows values up to 64.
        /// </summary>
        [NumberArgumentFormatter(2, 2, "{0:d2}")]
        [Range(1, 64, ErrorMessage = "Device Id value must be between 1 and 32")]
        public int DeviceId { get; set; }

        /// <summary>
        /// Written with "{0:X2}" as two hex digits, with NumberStyles.HexNumber passed to the
        /// formatter as well.
        /// </summary>
        [EnumArgumentFormatter(3, 2, typeof(PanelDeviceType), "{0:X2}", NumberStyles.HexNumber)]
        public PanelDeviceType PanelDeviceType { get; set; }

        protected internal RemoveDeviceCommand()
        {
        }

        protected internal RemoveDeviceCommand(int panelId, Guid id, int masterId, DeviceType type, int deviceId)
            : base(panelId, GetRemoveCommandCodeByDeviceType(type), id)
        {
            MasterId = masterId;
            DeviceId = deviceId;
            PanelDeviceType = DeviceTypeConvert.ToPanelDeviceType(type);
        }

        /// <summary>
        /// Maps each supported type to its two-character code, and several types share one; for
        /// example, PIR, Sirin, WallSwitch and ExternalSensor all use "80". Any type not listed
        /// throws ArgumentOutOfRangeException. The call sits in the base-constructor argument list,
        /// so in that case the command is never created.
        /// </summary>
        private static string GetRemoveCommandCodeByDeviceType(DeviceType type)
        {
            switch (type)
            {
                case DeviceType.RemoteControlES2:
                    return "76";
                case DeviceType.Sounder:
                    return "DS";
                case DeviceType.PIR:
                case DeviceType.Sirin:
                case DeviceType.WallSwitch:
                case DeviceType.ExternalSensor:
                    return "80";
                case DeviceType.DryContact:
                case DeviceType.RemoteControlES3:
                case DeviceType.MasterAccessReader:
                case DeviceType.KeyBoxReader:
                    return "72";
                case DeviceType.TagReader:
                    return "ET";
                case DeviceType.WirelessRepeater:
                    return "82";
                case DeviceType.TagReaderController:
                    return "ZL";
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, "DeviceType");
            }
        }

        public override string ToString()
        {
            return $"MasterId: {MasterId}, DeviceId: {DeviceId}, Panel Device Type: {PanelDeviceType}";
        }
    }
}
