using System;

namespace ElraRa.DataAccess.Archive
{
    /// <summary>
    /// Archived notification preferences.
    /// </summary>
    public class UserNotificationPreferencesArchive
    {
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the user ID.
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Gets or sets the account ID.
        /// </summary>
        public Nullable<int> AccountId { get; set; }

        /// <summary>
        /// Gets or sets the communication channel ID.
        /// </summary>
        public int CommunicationChannelId { get; set; }

        /// <summary>
        /// Gets or sets the event group ID.
        /// </summary>
        public int EventGroupId { get; set; }

        /// <summary>
        /// Gets or sets the creation timestamp (UTC).
        /// </summary>
        public System.DateTime CreatedUtc { get; set; }

        /// <summary>
        /// Gets or sets the last update timestamp (UTC).
        /// </summary>
        public System.DateTime UpdatedUtc { get; set; }

        /// <summary>
        /// Gets or sets the row ID.
        /// </summary>
        public long RowId { get; set; }
    }
}
