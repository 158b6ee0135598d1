/*
 * Builds the "W2" deactivation command. It declares no arguments of its own, only the panel id,
 * code and id given to ECOPCommand.
 */
using LORRITOR.Bumblebee.Common.Formatters;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class PanelDeactivationCommand : ECOPCommand
    {
        protected internal PanelDeactivationCommand()
        {
        }

        protected internal PanelDeactivationCommand(int panelId, Guid id)
            : base(panelId, "W2", id)
        {
        }
    }
}
