/*
 * Entity row for a mobile application record owned by a CmsUserTbl user. It holds device and
 * platform details, push and VoIP tokens, a phone number, a CallSid value and UTC creation and
 * update times. The constructor seeds its three child collections, linked devices, notification
 * states and push timing rows, with empty sets so they can be filled on a new instance.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class MobileApplications
    {
        public MobileApplications()
        {
            MobileApplicationDevices = new HashSet<MobileApplicationDevices>();
            MobileApplicationNotificationState = new HashSet<MobileApplicationNotificationState>();
            MobileApplicationsPushInfo = new HashSet<MobileApplicationsPushInfo>();
        }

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
        public DateTime CreatedUtc { get; set; }
        public DateTime UpdatedUtc { get; set; }
        public string PhoneNumber { get; set; }
        public string VoipToken { get; set; }
        /// <summary>
        /// VoipTokenExpiration is nullable, so code checking a token has to treat a missing
        /// expiration apart from a past one.
        /// </summary>
        public DateTime? VoipTokenExpiration { get; set; }
        public string CallSid { get; set; }

        public virtual CmsUserTbl CmsUserTbl { get; set; }
        public virtual ICollection<MobileApplicationDevices> MobileApplicationDevices { get; set; }
        public virtual ICollection<MobileApplicationNotificationState> MobileApplicationNotificationState { get; set; }
        public virtual ICollection<MobileApplicationsPushInfo> MobileApplicationsPushInfo { get; set; }
    }
}
