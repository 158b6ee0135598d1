/*
 * Entity row tracking one notification for a mobile application: the event id, a long Sequence,
 * the original message, an optional AlertSentUtc time and a status string.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class MobileApplicationNotificationState
    {
        public int Id { get; set; }
        public int MobileApplicationId { get; set; }
        public DateTime UpdatedUTC { get; set; }
        public int EventId { get; set; }
        public long Sequence { get; set; }
        public string OriginalMessage { get; set; }
        public DateTime? AlertSentUtc { get; set; }
        public string Status { get; set; }

        public virtual MobileApplications MobileApplication { get; set; }
    }
}
