namespace LORRITOR.Bumblebee.Events
{
    /// <summary>
    /// An event message from a panel: its header and its text as received.
    /// </summary>
    public class EventsMessage
    {
        public EventMessageHeader Header { get; set; }

        public string Message { get; set; }
    }
}
