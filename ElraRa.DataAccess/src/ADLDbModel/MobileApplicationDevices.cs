/*
 * Join row linking one MobileApplications row to one device, reached through the InstallationTbl
 * navigation, with UTC creation and update times.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class MobileApplicationDevices
    {
        public int Id { get; set; }
        public int MobileApplicationId { get; set; }
        public int DeviceId { get; set; }
        public DateTime CreatedUtc { get; set; }
        public DateTime UpdatedUtc { get; set; }

        public virtual InstallationTbl InstallationTbl { get; set; }
        public virtual MobileApplications MobileApplication { get; set; }
    }
}
