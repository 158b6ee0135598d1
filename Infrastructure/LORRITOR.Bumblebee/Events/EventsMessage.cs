using LORRITOR.Bumblebee.Events.TordaNix.Protocol.Events;

namespace LORRITOR.Bumblebee.Events
{
    /// <summary>
    /// An event message from a panel: its header and its text as received.
    /// </summary>
    public class EventsMessage
    {
        public EventMessageHeader Header { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// The command acknowledgements read from the message's events.
        /// </summary>
        public List<UserMessageEvent> Events { get; set; } = new List<UserMessageEvent>();
    }
}
