/*
 * Mirrors RuleAccountPeriods as a per-vendor template, with the same name, editable, 24-hour and
 * time fields, but keyed by VendorId, ServiceType and ServicePackageId instead of a panel and rule
 * set, and with no owned rule collection.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class RuleAccountPeriodsDefaults
    {
        public int Id { get; set; }
        public int VendorId { get; set; }
        public System.Guid SystemId { get; set; }
        public string Name { get; set; }
        public bool Editable { get; set; }
        public bool Is24Hours { get; set; }
        public Nullable<System.DateTime> StartTime { get; set; }
        public Nullable<System.DateTime> EndTime { get; set; }
        public int DefinitionType { get; set; }
        public int ServiceType { get; set; }
        public int ServicePackageId { get; set; }
    
        public virtual VendorTbl VendorTbl { get; set; }
    }
}
