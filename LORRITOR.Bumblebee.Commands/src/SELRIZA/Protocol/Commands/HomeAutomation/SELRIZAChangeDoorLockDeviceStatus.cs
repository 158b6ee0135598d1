/*
 * Builds the SELRIZA door-lock status-change command on top of the TordaNix one. The base receives
 * the access code, status and response, and this type adds a device id that is written as a fixed
 * three-digit number.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.HomeAutomation;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.HomeAutomation
{
    [Serializable]
    public class SELRIZAChangeDoorLockDeviceStatus : TordaNixChangeDoorLockDeviceStatus
    {
        /// <summary>
        /// The d3 format zero-pads, so device 7 goes out as 007. The validator's bounds of 0 to 999
        /// are exactly what fits in three digits. Sealed so that further subclasses cannot change
        /// this encoding.
        /// </summary>
        [NumberArgumentFormatter(3, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 999)]
        public sealed override int DeviceId { get; protected set; }

        protected internal SELRIZAChangeDoorLockDeviceStatus(string accessCode, OnOffActivateType status, OffOnType response, int deviceId) : base(accessCode, status, response)
        {
            DeviceId = deviceId;
        }
    }
}
