/*
 * Builds the "FR" factory-reset command. It declares no arguments beyond the panel id, code and id
 * given to ECOPCommand.
 */
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class ResetToFactoryCommand : ECOPCommand
    {
        protected internal ResetToFactoryCommand()
        {
        }

        protected internal ResetToFactoryCommand(int panelId, Guid id)
            : base(panelId, "FR", id)
        {
        }
    }
}
