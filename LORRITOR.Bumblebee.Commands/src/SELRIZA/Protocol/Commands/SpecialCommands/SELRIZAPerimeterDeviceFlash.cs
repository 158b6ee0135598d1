/*
 * Builds the SELRIZA command that turns a perimeter device's flash on or off. The base gets the
 * access code and status type, and this type adds a three-digit device id.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.SpecialCommands;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.SpecialCommands
{
    [Serializable]
    public class SELRIZAPerimeterDeviceFlash : TordaNixPerimeterDeviceFlash
    {
        /// <summary>
        /// Device 8 is formatted as 008. The declared range of 0 to 999 fits the three-digit field,
        /// and the sealed override stops subclasses from changing it.
        /// </summary>
        [NumberArgumentFormatter(2, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 999)]
        public sealed override int DeviceId { get; protected set; }

        protected internal SELRIZAPerimeterDeviceFlash(string accessCode, ChangeStatusType status, int deviceId) : base(accessCode, status)
        {
            DeviceId = deviceId;
        }
    }
}
