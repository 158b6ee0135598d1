/*
 * Represents a vendor's event group with a code, a name and UTC times. Event types join the group
 * through EventGroupsToEvents rows, and the group also links to default and per-user notification
 * preferences. The constructor creates all three collections empty, so a new group can take
 * members without null checks.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Represents EventGroups.
    /// </summary>
    public class EventGroups
    {
        public EventGroups()
        {
            this.DefaultNotificationPreferences = new HashSet<DefaultNotificationPreferences>();
            this.EventGroupsToEvents = new HashSet<EventGroupsToEvents>();
            this.UserNotificationPreferences = new HashSet<UserNotificationPreferences>();
        }

        public int Id { get; set; }
        public int VendorId { get; set; }
        public int Code { get; set; }
        public string Name { get; set; }
        public DateTime CreatedUtc { get; set; }
        public DateTime UpdatedUtc { get; set; }

        public virtual VendorTbl Vendor { get; set; }
        public virtual ICollection<DefaultNotificationPreferences> DefaultNotificationPreferences { get; set; }
        public virtual ICollection<EventGroupsToEvents> EventGroupsToEvents { get; set; }
        public virtual ICollection<UserNotificationPreferences> UserNotificationPreferences { get; set; }
    }
}
