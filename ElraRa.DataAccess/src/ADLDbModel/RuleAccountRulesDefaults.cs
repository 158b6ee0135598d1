/*
 * Per-vendor template for RuleAccountRules, with the same rule type, flags and optional timing and
 * device fields, but keyed by VendorId, ServiceType and ServicePackageId in place of a panel and
 * rule set, and without an Enabled flag or a navigation to a period.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class RuleAccountRulesDefaults
    {
        public int Id { get; set; }
        public int VendorId { get; set; }
        public System.Guid SystemId { get; set; }
        public int RuleType { get; set; }
        public bool Editable { get; set; }
        public string Name { get; set; }
        public Nullable<int> PeriodId { get; set; }
        public Nullable<int> WeekDays { get; set; }
        public Nullable<int> Duration { get; set; }
        public Nullable<int> Detections { get; set; }
        public Nullable<bool> IsGroupDevice { get; set; }
        public Nullable<int> GroupDeviceId { get; set; }
        public Nullable<int> Delay { get; set; }
        public int DefinitionType { get; set; }
        public string GroupDeviceList { get; set; }
        public int ServiceType { get; set; }
        public int ServicePackageId { get; set; }
    
        public virtual VendorTbl VendorTbl { get; set; }
    }
}
