/*
 * Describes one rule of a panel's rule set: its type, name, enable and edit flags, and optional
 * weekday, duration, detection count and delay settings, linked through the nullable PeriodId to a
 * RuleAccountPeriods row.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class RuleAccountRules
    {
        public int Id { get; set; }
        public System.Guid SystemId { get; set; }
        public int PanelId { get; set; }
        public int RuleSetId { get; set; }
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
        public bool Enabled { get; set; }
        public int DefinitionType { get; set; }
        /// <summary>
        /// GroupDeviceList is a plain string kept alongside the single GroupDeviceId; this class
        /// defines no format for it.
        /// </summary>
        public string GroupDeviceList { get; set; }
    
        public virtual RuleAccountPeriods RuleAccountPeriod { get; set; }
    }
}
