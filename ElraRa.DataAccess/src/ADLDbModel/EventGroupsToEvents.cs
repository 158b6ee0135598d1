/*
 * Join row linking one event type to one event group, with both ids, both navigation properties
 * and created and updated UTC times.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Represents EventGroupsToEvents.
    /// </summary>
    public class EventGroupsToEvents
    {
        public int Id { get; set; }
        public int EventTypeId { get; set; }
        public int EventGroupId { get; set; }
        public DateTime CreatedUtc { get; set; }
        public DateTime UpdatedUtc { get; set; }

        public virtual EventGroups EventGroup { get; set; }
        public virtual EventTypes EventType { get; set; }
    }
}
