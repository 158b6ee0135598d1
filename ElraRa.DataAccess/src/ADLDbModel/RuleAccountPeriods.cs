/*
 * Defines a named time period for a panel's rule set, flagged by Is24Hours and with nullable start
 * and end times, and owns the rules attached to it.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class RuleAccountPeriods
    {
        /// <summary>
        /// Starts the rule collection as an empty set, so it is non-null right after construction.
        /// </summary>
        public RuleAccountPeriods()
        {
            this.RuleAccountRules = new HashSet<RuleAccountRules>();
        }
    
        public int Id { get; set; }
        public System.Guid SystemId { get; set; }
        public int PanelId { get; set; }
        public int RuleSetId { get; set; }
        public string Name { get; set; }
        public bool Editable { get; set; }
        public bool Is24Hours { get; set; }
        public Nullable<System.DateTime> StartTime { get; set; }
        public Nullable<System.DateTime> EndTime { get; set; }
        public int DefinitionType { get; set; }
    
        public virtual ICollection<RuleAccountRules> RuleAccountRules { get; set; }
    }
}
