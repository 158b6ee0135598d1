/*
 * Describes one subscriber: its filter, transmitter and formatter by id, and optional heartbeat
 * formatter and transmitter ids. It also holds several identifying strings and navigation to those
 * related objects, its group links and its ordered filter links.
 */
using System.Collections.Generic;

#nullable disable
namespace ElraRa.DataAccess.ConfigurationDA;

public class Subscriber
{
    public int Id { get; set; }

    public string Description { get; set; }

    public int FilterId { get; set; }

    public int TransmitterId { get; set; }

    public int FormatterId { get; set; }

    /// <summary>
    /// Heartbeat ids are nullable, while FilterId, TransmitterId and FormatterId are required.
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

    public virtual Filter Filter { get; set; }

    /// <summary>
    /// Collections start as empty HashSets, so they are never null on a new instance.
    /// </summary>
    public virtual ICollection<GroupSubscriber> GroupSubscribers { get; set; } = new HashSet<GroupSubscriber>();

    public virtual Transmitter Transmitter { get; set; }

    public virtual Transmitter Transmitter1 { get; set; }

    public virtual Formatter Formatter { get; set; }

    public virtual Formatter Formatter1 { get; set; }

    public virtual ICollection<SubscriberFilter> SubscriberFilters { get; set; } = new HashSet<SubscriberFilter>();
}
