/*
 * Holds one app-install record per Id: the owning UserId, descriptive strings for the device and
 * the app, the push type and token, and the parts of a contact number, all as plain settable
 * properties.
 */
using System;

namespace ElraRa.DataAccess.Archive
{
    public class MobileApplicationsArchive
    {
        public int Id { get; set; }

        public int UserId { get; set; }

        public string ApplicationType { get; set; }

        public string DeviceIdentifier { get; set; }

        public string UserAgent { get; set; }

        public string ApplicationVersion { get; set; }

        public string DevicePlatform { get; set; }

        public string DeviceModel { get; set; }

        public string DeviceVersion { get; set; }

        public string PushType { get; set; }

        public string PushToken { get; set; }

        public string NotificationVersion { get; set; }

        /// <summary>
        /// CreatedUtc and UpdatedUtc are plain DateTime values, and the type does not force
        /// DateTimeKind.Utc, so the names hold only if callers assign UTC times.
        /// </summary>
        public System.DateTime CreatedUtc { get; set; }

        public System.DateTime UpdatedUtc { get; set; }

        public long RowId { get; set; }

        public string CountryCode { get; set; }

        public string PhoneNumber { get; set; }
    }
}
