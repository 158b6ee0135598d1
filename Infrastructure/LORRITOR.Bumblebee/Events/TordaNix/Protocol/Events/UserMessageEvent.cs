namespace LORRITOR.Bumblebee.Events.TordaNix.Protocol.Events
{
    /// <summary>
    /// A panel's acknowledgement of a command: the command's id and the panel's answer code.
    /// </summary>
    public class UserMessageEvent
    {
        public EventCodeId EventCodeId { get; set; }

        public int CommandIdentifier { get; set; }

        public USMACKCode AckCode { get; set; }
    }
}
