/*
 * Carries one received events message with its message id and an SSL flag. The constructor fixes
 * the header type to PanelEvent, and nothing can be changed after construction.
 */
using LORRITOR.Bumblebee.Events;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;

namespace ServiceBroker.Infrastructure.Dto
{
    /// <summary>
    /// A panel event as the listener received it, for the parser.
    /// </summary>
    public class PanelEventMessagePayload : IServerMessagePayload
    {
        public PanelEventMessagePayload(EventsMessage eventsMessage, Guid messageId, bool isSsl)
        {
            // The message id comes from the caller; only the type is chosen here.
            Header = new ServerMessageHeader { MessageType = ServerMessageTypes.PanelEvent, MessageId = messageId };
            EventsMessage = eventsMessage;
            IsSsl = isSsl;
        }

        public ServerMessageHeader Header { get; }

        public EventsMessage EventsMessage { get; }

        public bool IsSsl { get; }
    }
}
