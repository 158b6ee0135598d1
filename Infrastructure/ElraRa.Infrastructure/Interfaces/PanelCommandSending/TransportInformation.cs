/*
 * A serializable record of a message's transport details: timestamp, AcsId, control panel address,
 * caller and receive-line ids, message Guid and channel type. The Serializable attribute lets
 * serializers that require it accept the type.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    /// <summary>
    /// How and when a command message travels.
    /// </summary>
    [Serializable]
    public class TransportInformation
    {
        public DateTime TimeStamp { get; set; }
        public string AcsId { get; set; }
        public string ControlPanelAddress { get; set; }
        public string CallerId { get; set; }
        public Guid MessageId { get; set; }
        public string ReceiveLineId { get; set; }
        public CommunicationChannelType Transport { get; set; }
    }
}
