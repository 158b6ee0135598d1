/*
 * Entity row holding push timing for a mobile application: the last run time in UTC, the minutes
 * to wait before the next run and an update time.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class MobileApplicationsPushInfo
    {
        public Guid Id { get; set; }
        public int MobileApplicationId { get; set; }
        public DateTime LastRunUtc { get; set; }
        public int DelayToNextRunMinutes { get; set; }
        public DateTime UpdatedUtc { get; set; }

        public virtual MobileApplications MobileApplication { get; set; }
    }
}
