/*
 * Builds the SELRIZA command that changes a perimeter device's voice setting. It passes the access
 * code and status type to the base and adds its own three-digit device id.
 */
using System;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.SpecialCommands;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.SpecialCommands
{
    [Serializable]
    public class SELRIZAPerimeterDeviceVoice : TordaNixPerimeterDeviceVoice
    {
        /// <summary>
        /// Device 101 is sent as 101 and device 1 as 001. Values outside 0 to 999 fail validation.
        /// </summary>
        [NumberArgumentFormatter(2, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 999)]
        public sealed override int DeviceId { get; protected set; }

        protected internal SELRIZAPerimeterDeviceVoice(string accessCode, ChangeStatusType status, int deviceId) : base(accessCode, status)
        {
            DeviceId = deviceId;
        }
    }
}
