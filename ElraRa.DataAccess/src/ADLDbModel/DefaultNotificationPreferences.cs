/*
 * Holds one default notification preference keyed by role, service package, communication channel
 * and event group ids. It has created and updated UTC times and navigation properties to the
 * channel, event group and service package, but none to the role.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Represents the default notification preferences per role, service package and event group.
    /// </summary>
    public class DefaultNotificationPreferences
    {
        public int Id { get; set; }
        public int RoleId { get; set; }
        public int ServicePackageId { get; set; }
        public int CommunicationChannelId { get; set; }
        public int EventGroupId { get; set; }
        public DateTime CreatedUtc { get; set; }
        public DateTime UpdatedUtc { get; set; }

        public virtual CommunicationChannelTypes CommunicationChannel { get; set; }
        public virtual EventGroups EventGroup { get; set; }
        public virtual ServicePackages ServicePackage { get; set; }
    }
}
