/*
 * Pairs a MobileApplicationId with a DeviceId under its own Id, plus creation and update times, as
 * plain properties without checks.
 */
using System;

namespace ElraRa.DataAccess.Archive
{
    public class MobileApplicationDevicesArchive
    {
        public int Id { get; set; }

        public int MobileApplicationId { get; set; }

        public int DeviceId { get; set; }

        public System.DateTime CreatedUtc { get; set; }

        public System.DateTime UpdatedUtc { get; set; }

        public long RowId { get; set; }
    }
}
