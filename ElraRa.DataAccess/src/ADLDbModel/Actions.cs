/*
 * Entity naming an action with a description and category; through ActionsInActionGroups it can
 * belong to any number of ActionGroups.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel;

public class Actions
{
    public int Id { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public string Category { get; set; }

    /// <summary>
    /// These dates are nullable here, unlike the ones on ActionGroups.
    /// </summary>
    public DateTime? CreatedDate { get; set; }

    public DateTime? UpdatedDate { get; set; }

    public virtual ICollection<ActionsInActionGroups> ActionsInActionGroups { get; set; } = new HashSet<ActionsInActionGroups>();
}
