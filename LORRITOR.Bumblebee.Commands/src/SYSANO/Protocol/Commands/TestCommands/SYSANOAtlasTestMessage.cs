/*
 * Builds the T1 test command, whose one argument is a token of up to two digits. Token 5 is
 * written as 05, and a token that the 0-99 validator rejects fails ValidateArguments.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.TestCommands;

[Serializable]
public class SYSANOAtlasTestMessage : TordaNixCommand
{
    [NumberArgumentFormatter(1, 2, "{0:d2}")]
    [RangeIntegerValidator(0, 99)]
    public int Token { get; protected set; }

    protected internal SYSANOAtlasTestMessage(string accessCode, int token)
        : base(accessCode)
    {
        Token = token;
    }

    public override string CommandCode => "T1";
}
