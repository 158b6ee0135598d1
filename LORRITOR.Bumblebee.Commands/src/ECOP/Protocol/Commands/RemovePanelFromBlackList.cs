/*
 * Builds a command whose code defaults to "00" and which has no arguments of its own. The other
 * constructors let the caller choose the code, or also the whole header (panel type, message
 * number, ack flag and message type), and pass everything straight to ECOPCommand.
 */
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    [Serializable]
    public class RemovePanelFromBlackList : ECOPCommand
    {
        protected internal RemovePanelFromBlackList()
        {
        }

        protected internal RemovePanelFromBlackList(int panelId, Guid msgId)
            : base(panelId, "00", msgId)
        {
        }

        protected internal RemovePanelFromBlackList(int panelId, string code, Guid id)
            : base(panelId, code, id)
        {
        }

        protected internal RemovePanelFromBlackList(PanelType panelType, int messageNumber, bool isAck, int panelId, char messageType, string code, Guid id)
            : base(panelType, messageNumber, isAck, panelId, messageType, code, id)
        {
        }
    }
}
