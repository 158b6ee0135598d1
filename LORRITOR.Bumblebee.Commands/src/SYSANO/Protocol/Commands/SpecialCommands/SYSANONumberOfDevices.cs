/*
 * Builds the E8 command, whose one argument is the kind of device count wanted, written as a
 * single digit after the command code.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.SpecialCommands;

[Serializable]
public class SYSANONumberOfDevices : TordaNixCommand
{
    [EnumArgumentFormatter(1, 1, typeof(GetNumberOfDevicesType), "{0:d1}")]
    public GetNumberOfDevicesType Action { get; protected set; }

    protected internal SYSANONumberOfDevices(string accessCode, GetNumberOfDevicesType action)
        : base(accessCode)
    {
        Action = action;
    }

    public override string CommandCode => "E8";
}
