/*
 * Builds the SELRIZA command that changes an RF output device's status. It extends the TordaNix
 * command, which gets the access code, status and response, and adds its own three-digit device
 * id.
 */
using System;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.HomeAutomation;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.HomeAutomation
{
    [Serializable]
    public class SELRIZAChangeRFOutputDeviceStatus : TordaNixChangeRFOutputDeviceStatus
    {
        /// <summary>
        /// Zero-padded to three digits, so device 42 is sent as 042. The declared range of 0 to 999
        /// keeps the value within those three digits. Sealed so that subclasses keep this encoding.
        /// </summary>
        [NumberArgumentFormatter(3, 3, "{0:d3}")]
        [RangeIntegerValidator(0, 999)]
        public sealed override int DeviceId { get; protected set; }

        protected internal SELRIZAChangeRFOutputDeviceStatus(string accessCode, OnOffActivateType status, OffOnType response, int deviceId) : base(accessCode, status, response)
        {
            DeviceId = deviceId;
        }
    }
}
