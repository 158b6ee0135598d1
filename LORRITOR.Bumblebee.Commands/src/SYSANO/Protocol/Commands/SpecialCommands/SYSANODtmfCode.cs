/*
 * Builds the E7 command, which carries a DTMF code action at position 1 and the code itself at
 * position 2.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.SpecialCommands;

[Serializable]
public class SYSANODtmfCode : TordaNixCommand
{
    [EnumArgumentFormatter(1, 1, typeof(DTMFCodeActionType), "{0:d1}")]
    public DTMFCodeActionType Action { get; protected set; }

    /// <summary>
    /// {0:d4} pads the code to four digits, so code 42 becomes 0042. A code that the 0-9999
    /// validator rejects stops ValidateArguments with an ArgumentException.
    /// </summary>
    [NumberArgumentFormatter(2, 4, "{0:d4}")]
    [RangeIntegerValidator(0, 9999)]
    public int DTMFCode { get; protected set; }

    protected internal SYSANODtmfCode(string accessCode, DTMFCodeActionType action, int dtmfCode)
        : base(accessCode)
    {
        Action = action;
        DTMFCode = dtmfCode;
    }

    public override string CommandCode => "E7";
}
