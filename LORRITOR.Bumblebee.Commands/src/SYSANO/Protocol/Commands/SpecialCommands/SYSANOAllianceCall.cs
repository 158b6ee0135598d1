/*
 * Builds the E6 command, which carries an alliance action and two alliance numbers. The base class
 * writes Action, Alliance1 and Alliance2 at positions 1, 2 and 3, after the access code and the
 * command code.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Common.Validators;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.SpecialCommands;

[Serializable]
public class SYSANOAllianceCall : TordaNixCommand
{
    [EnumArgumentFormatter(1, 1, typeof(ActionType), "{0:d1}")]
    public ActionType Action { get; protected set; }

    [NumberArgumentFormatter(2, 2, "{0:d2}")]
    [RangeIntegerValidator(0, 99)]
    public int Alliance1 { get; protected set; }

    /// <summary>
    /// {0:d2} zero-pads the number, so alliance 7 is written as 07. A value that the 0-99 validator
    /// rejects makes ValidateArguments throw.
    /// </summary>
    [NumberArgumentFormatter(3, 2, "{0:d2}")]
    [RangeIntegerValidator(0, 99)]
    public int Alliance2 { get; protected set; }

    protected internal SYSANOAllianceCall(string accessCode, ActionType action, int alliance1, int alliance2)
        : base(accessCode)
    {
        Action = action;
        Alliance1 = alliance1;
        Alliance2 = alliance2;
    }

    public override string CommandCode => "E6";
}
