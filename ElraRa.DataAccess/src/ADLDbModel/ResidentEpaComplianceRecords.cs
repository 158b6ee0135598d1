/*
 * Holds one compliance record for a device over a Start to End span, with a nullable Worn flag, an
 * optional AlertRaised time, UTC creation and update stamps and the related InstallationTbl row.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class ResidentEpaComplianceRecords
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public System.DateTime Start { get; set; }
        public System.DateTime End { get; set; }
        public Nullable<bool> Worn { get; set; }
        public Nullable<System.DateTime> AlertRaised { get; set; }
        public System.DateTime CreatedUtc { get; set; }
        public System.DateTime UpdatedUtc { get; set; }
    
        public virtual InstallationTbl Device { get; set; }
    }
}
