/*
 * Defines the shared perimeter flash command, code 93, with Status at position 1. DeviceId stays
 * abstract and unformatted here, so each subclass's override must carry the attributes that write
 * and check it.
 */
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.TordaNix.Protocol.Commands.SpecialCommands;

[Serializable]
public abstract class TordaNixPerimeterDeviceFlash : TordaNixCommand
{
    public abstract int DeviceId { get; protected set; }
    [EnumArgumentFormatter(1, 1, typeof(Common.Types.ChangeStatusType), "{0:d1}")]
    public Common.Types.ChangeStatusType Status { get; protected set; }

    protected internal TordaNixPerimeterDeviceFlash(string accessCode, Common.Types.ChangeStatusType status) : base(accessCode)
    {
        Status = status;
    }

    public override string CommandCode => "93";
}
