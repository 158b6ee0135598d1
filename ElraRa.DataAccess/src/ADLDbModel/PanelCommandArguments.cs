/*
 * Entity row describing one argument of a panel command type. It holds its names, a Type string,
 * optional length and min and max bounds, a data source name, a mandatory flag, a description and
 * a Guid. Its list values sit in PanelCommandArgumentListValues, which the constructor starts as
 * an empty set.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class PanelCommandArguments
    {
        public PanelCommandArguments()
        {
            PanelCommandArgumentListValues = new HashSet<PanelCommandArgumentListValues>();
        }

        public int Id { get; set; }
        public int CommandId { get; set; }
        public string Name { get; set; }
        public string CommandArgumentName { get; set; }
        public string Type { get; set; }
        public int? StringLength { get; set; }
        public int? MinValue { get; set; }
        public int? MaxValue { get; set; }
        public string DataSourceName { get; set; }
        public bool IsMandatory { get; set; }
        public string Description { get; set; }
        public Guid guid { get; set; }

        public virtual PanelCommandTypes Command { get; set; }
        public virtual ICollection<PanelCommandArgumentListValues> PanelCommandArgumentListValues { get; set; }
    }
}
