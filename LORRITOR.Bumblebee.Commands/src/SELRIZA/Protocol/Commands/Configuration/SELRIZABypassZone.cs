/*
 * Extends the inherited bypass command with a device id. The override fixes its wire format at
 * position 2, as three zero-padded digits in the range 0 to 999.
 */
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Configuration;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.Configuration
{
    [System.Serializable]
    public class SELRIZABypassZone : TordaNixBypassZone
    {
        [NumberArgumentFormatter(Position = 2, Length = 3, Format = "{0:d3}", IsHex = false)]
        [RangeIntegerValidator(0, 999)]
        public sealed override int DeviceId { get; protected set; } 

        /// <summary>
        /// The hours go to the base constructor, and the device id is set after it.
        /// </summary>
        protected internal SELRIZABypassZone(string accessCode, int hours, int deviceId)
            : base(accessCode, hours)
        {
            DeviceId = deviceId;
        }
    }
}
