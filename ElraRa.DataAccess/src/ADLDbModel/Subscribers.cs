/*
 * Configures a subscriber with a main filter, transmitter and formatter, an optional heartbeat
 * formatter and transmitter, message types, broker and service identifiers, and a list of filters
 * ordered through SubscriberFilters.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class Subscribers
    {
        /// <summary>
        /// The filter link set starts empty, so it is non-null right after construction.
        /// </summary>
        public Subscribers()
        {
            this.SubscriberFilters = new HashSet<SubscriberFilters>();
        }
    
        public int Id { get; set; }
        public string Description { get; set; }
        public int FilterId { get; set; }
        public int TransmitterId { get; set; }
        public int FormatterId { get; set; }
        /// <summary>
        /// The heartbeat formatter and transmitter ids are nullable, unlike the main ones, so a
        /// subscriber may lack a heartbeat pair; each id has its own navigation.
        /// </summary>
        public Nullable<int> HeartbeatFormatterId { get; set; }
        public Nullable<int> HeartbeatTransmitterId { get; set; }
        public string MessageType { get; set; }
        public string HeartBeatMessageType { get; set; }
        public string ServiceBrokerType { get; set; }
        public string LogicUnitId { get; set; }
        public string ModuleIdentifier { get; set; }
        public string ServiceName { get; set; }
        public string ServiceIdentifier { get; set; }

        public virtual Filters Filter { get; set; }
        public virtual Formatters Formatter { get; set; }
        public virtual Formatters HeartbeatFormatter { get; set; }
        public virtual Transmitters HeartbeatTransmitter { get; set; }
        public virtual Transmitters Transmitter { get; set; }
        public virtual ICollection<SubscriberFilters> SubscriberFilters { get; set; }
    }
}
