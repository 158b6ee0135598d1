/*
 * Settable payload for sending command bytes to a panel; each instance gets its own read-only
 * header, created with the Queueable type.
 */
using ElraRa.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Infrastructure.Dto
{
    public class CommandSendingToPanelMessagePayload : ICommandSendingToPanelMessagePayload
    {
        /// <summary>
        /// Header has no setter, but its MessageType and MessageId can still be set through this
        /// instance.
        /// </summary>
        public ServerMessageHeader Header { get; } = new ServerMessageHeader { MessageType = ServerMessageTypes.Queueable };
        public PanelCommunicationModuleTypes CommunicationType { get; set; }
        public byte[] Command { get; set; }
        public int PanelAccount { get; set; }
    }
}
