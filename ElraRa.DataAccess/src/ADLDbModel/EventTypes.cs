/*
 * Represents an event type with a name, an EhcpEvent string and UTC times. Its group memberships
 * come through EventGroupsToEvents, a collection the constructor creates empty.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Represents event types.
    /// </summary>
    public class EventTypes
    {
        public EventTypes()
        {
            this.EventGroupsToEvents = new HashSet<EventGroupsToEvents>();
        }

        public int EventId { get; set; }
        public string Name { get; set; }
        public string EhcpEvent { get; set; }
        public DateTime CreatedUtc { get; set; }
        public DateTime UpdatedUtc { get; set; }

        public virtual ICollection<EventGroupsToEvents> EventGroupsToEvents { get; set; }
    }
}
