/*
 * Extends the inherited unbypass command with a device id at position 1, written as three
 * zero-padded digits in the range 0 to 999, so device 7 is written 007.
 */
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.Configuration;
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;

namespace LORRITOR.Bumblebee.Commands.SELRIZA.Protocol.Commands.Configuration
{
    [System.Serializable]
    public class SELRIZAUnbypassZone : TordaNixUnbypassZone
    {
        [NumberArgumentFormatter(Position = 1, Length = 3, Format = "{0:d3}", IsHex = false)]
        [RangeIntegerValidator(0, 999)]
        public sealed override int DeviceId { get; protected set; } 

        protected internal SELRIZAUnbypassZone(string accessCode, int deviceId) : base(accessCode)
        {
            DeviceId = deviceId;
        }
    }
}
