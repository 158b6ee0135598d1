/*
 * Builds the "SR" soft-reset command. The Guid passed in goes to ECOPCommand as its id, and no
 * other arguments are declared.
 */
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class SoftResetCommand : ECOPCommand
    {
        protected internal SoftResetCommand()
        {
        }

        protected internal SoftResetCommand(int panelId, Guid correlationId)
            : base(panelId, "SR", correlationId)
        {
        }
    }
}
