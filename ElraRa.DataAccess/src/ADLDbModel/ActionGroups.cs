/*
 * Entity for a group tied to a RoleGroupId, which actions reach through ActionsInActionGroups and
 * roles reach through RoleActionGroups.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel;

public class ActionGroups
{
    public int Id { get; set; }

    public int RoleGroupId { get; set; }

    /// <summary>
    /// Nullable here, unlike the non-nullable IsDefault on ActionsInActionGroups.
    /// </summary>
    public bool? IsDefault { get; set; }

    public DateTime CreatedDate { get; set; }

    public DateTime UpdatedDate { get; set; }

    public virtual ICollection<ActionsInActionGroups> ActionsInActionGroups { get; set; } = new HashSet<ActionsInActionGroups>();

    public virtual ICollection<RoleActionGroups> RoleActionGroups { get; set; } = new HashSet<RoleActionGroups>();
}
