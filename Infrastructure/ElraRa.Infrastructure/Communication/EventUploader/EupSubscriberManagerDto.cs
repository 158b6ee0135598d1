/*
 * A subscriber's settings: a description, the ids of its filter, formatter and transmitter, an
 * optional heartbeat formatter and transmitter, message types, and broker and service identifiers
 * as strings.
 */
namespace ElraRa.Infrastructure.Communication.EventUploader
{
    public class EupSubscriberManagerDto
    {
        public int Id { get; set; }

        public string Description { get; set; }

        public int FilterId { get; set; }

        public int FormatterId { get; set; }

        public int TransmitterId { get; set; }

        /// <summary>
        /// Nullable: null when the subscriber has no heartbeat formatter; the heartbeat transmitter
        /// id below works the same way.
        /// </summary>
        public int? HeartbeatFormatterId { get; set; }

        public int? HeartbeatTransmitterId { get; set; }

        public string MessageType { get; set; }

        public string HeartBeatMessageType { get; set; }

        public string ServiceBrokerType { get; set; }

        public string LogicUnitId { get; set; }

        public string ModuleIdentifier { get; set; }

        public string ServiceName { get; set; }

        public string ServiceIdentifier { get; set; }

        public List<EupSubscriberFilters> SubscriberFilters { get; set; }
    }
}
