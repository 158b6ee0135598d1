/*
 * Channel type named by ChannelName, used by both default and per-user notification preferences,
 * with created and updated times.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class CommunicationChannelTypes
    {
        /// <summary>
        /// Both preference collections start empty, so rows can be attached straight away.
        /// </summary>
        public CommunicationChannelTypes()
        {
            DefaultNotificationPreferences = new HashSet<DefaultNotificationPreferences>();
            UserNotificationPreferences = new HashSet<UserNotificationPreferences>();
        }

        public int Id { get; set; }
        public string ChannelName { get; set; } = null!;
        /// <summary>
        /// Non-nullable timestamps; an unset value is DateTime.MinValue, and nothing here fills
        /// them in.
        /// </summary>
        public DateTime CreatedUtc { get; set; }
        public DateTime UpdatedUtc { get; set; }

        public virtual ICollection<DefaultNotificationPreferences> DefaultNotificationPreferences { get; set; }
        public virtual ICollection<UserNotificationPreferences> UserNotificationPreferences { get; set; }
    }
}
