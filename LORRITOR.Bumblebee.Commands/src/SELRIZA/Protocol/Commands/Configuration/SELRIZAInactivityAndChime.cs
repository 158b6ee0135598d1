/*
 * Extends the inherited inactivity-and-chime command with a device id at position 1. It is written
 * as three zero-padded digits and validated to 0 to 999.
 */
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Configuration;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.Configuration
{
    [System.Serializable]
    public class SELRIZAInactivityAndChime : TordaNixInactivityAndChime
    {
        [NumberArgumentFormatter(Position = 1, Length = 3, Format = "{0:d3}", IsHex = false)]
        [RangeIntegerValidator(0, 999)]
        public sealed override int DeviceId { get; protected set; }

        /// <summary>
        /// The three on/off states go to the base constructor. The sealed override stops further
        /// subclasses from changing the device id's format.
        /// </summary>
        protected internal SELRIZAInactivityAndChime(string accessCode, OnOffType inactivityState, OnOffType chimeState, OnOffType controlState, int deviceId)
            : base(accessCode, inactivityState, chimeState, controlState)
        {
            DeviceId = deviceId;
        }
    }
}
