/*
 * Builds the "FV" command, which asks the panel for its release version and has no arguments.
 */
using System;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class GetReleaseVersionCommand : ECOPCommand
    {
        protected internal GetReleaseVersionCommand()
        {
        }

        protected internal GetReleaseVersionCommand(int panelId, Guid id) : base(panelId, "FV", id)
        {
        }
    }
}
