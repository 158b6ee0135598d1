/*
 * Builds the E9 command, whose one argument is the jamming feature state, written with {0:d1}
 * after the access code and the command code.
 */
using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;
using LORRITOR.Bumblebee.Commands.TordaNix.Protocol;

namespace LORRITOR.Bumblebee.Commands.SYSANO.Protocol.Commands.SpecialCommands;

[Serializable]
public class SYSANOJammingFeature : TordaNixCommand
{
    [EnumArgumentFormatter(1, 1, typeof(JammingFeatureStateType), "{0:d1}")]
    public JammingFeatureStateType Action { get; protected set; }

    protected internal SYSANOJammingFeature(string accessCode, JammingFeatureStateType action) : base(accessCode)
    {
        Action = action;
    }

    public override string CommandCode => "E9";
}
