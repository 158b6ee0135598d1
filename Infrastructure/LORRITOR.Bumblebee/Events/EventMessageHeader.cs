namespace LORRITOR.Bumblebee.Events
{
    /// <summary>
    /// The fields of an event's header that its ack repeats.
    /// </summary>
    public class EventMessageHeader
    {
        public ProtocolType Protocol { get; set; }

        public int PanelId { get; set; }

        public int MessageCounter { get; set; }
    }
}
