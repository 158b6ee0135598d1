/*
 * Adds a DeviceId at position 2, after the inherited Status, to the perimeter flash command, which
 * keeps the base command code 93. {0:d2} writes device 4 as 04.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.SpecialCommands;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.SpecialCommands;

[Serializable]
public class SYSANOPerimeterDeviceFlash : TordaNixPerimeterDeviceFlash
{
    [NumberArgumentFormatter(2, 2, "{0:d2}")]
    [Common.Validators.RangeIntegerValidator(0, 99)]
    public sealed override int DeviceId { get; protected set; }

    protected internal SYSANOPerimeterDeviceFlash(string accessCode, Common.Types.ChangeStatusType status, int deviceId) : base(accessCode, status)
    {
        DeviceId = deviceId;
    }
}
