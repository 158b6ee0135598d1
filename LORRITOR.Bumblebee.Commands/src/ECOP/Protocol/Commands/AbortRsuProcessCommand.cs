/*
 * An ECOP command with code "AR" and no fields of its own, built by
 * ECOPCommandsFactory.AbortRsuProcess.
 */
using System;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class AbortRsuProcessCommand : ECOPCommand
    {
        protected internal AbortRsuProcessCommand()
        { }

        protected internal AbortRsuProcessCommand
            (int panelId, Guid id)
            : base(panelId, "AR", id)
        { }
    }
}
