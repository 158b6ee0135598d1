/*
 * Gives the perimeter voice command a DeviceId at position 2, zero-padded to two digits, so device
 * 3 becomes 03. The sealed override stops subclasses from replacing its formatter and its 0-99
 * validator.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.SpecialCommands;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.SpecialCommands;

[Serializable]
public class SYSANOPerimeterDeviceVoice : TordaNixPerimeterDeviceVoice
{
    [NumberArgumentFormatter(2, 2, "{0:d2}")]
    [RangeIntegerValidator(0, 99)]
    public sealed override int DeviceId { get; protected set; }

    protected internal SYSANOPerimeterDeviceVoice(string accessCode, ChangeStatusType status, int deviceId) : base(accessCode, status)
    {
        DeviceId = deviceId;
    }
}
