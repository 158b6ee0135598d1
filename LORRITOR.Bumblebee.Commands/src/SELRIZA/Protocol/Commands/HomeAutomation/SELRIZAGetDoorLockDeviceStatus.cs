/*
 * Builds the SELRIZA query for a door-lock device's status. The TordaNix base gets only the access
 * code, and this type adds the device id, formatted as three digits.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.HomeAutomation;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.HomeAutomation
{
    [Serializable]
    public class SELRIZAGetDoorLockDeviceStatus : TordaNixGetDoorLockDeviceStatus
    {
        /// <summary>
        /// The d3 format pads device 9 to 009. The validator's bounds of 0 to 999 keep every
        /// accepted id within three digits.
        /// </summary>
        [NumberArgumentFormatter(1, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 999)]
        public sealed override int DeviceId { get; protected set; }

        protected internal SELRIZAGetDoorLockDeviceStatus(string accessCode, int deviceId) : base(accessCode)
        {
            DeviceId = deviceId;
        }
    }
}
