/*
 * Group belonging to one entity type, with an optional GUID key; its parameter values and the tree
 * nodes assigned to it start as empty sets, not null.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ConfigurationDA;

public partial class ConfigurationGroup
{
    public int Id { get; set; }

    public int EntityId { get; set; }

    public Guid? guidkey { get; set; }

    public virtual ConfigurationEntityType ConfigurationEntityType { get; set; }

    public virtual ICollection<ConfigurationGroupParameter> ConfigurationGroupParameters { get; set; } = new HashSet<ConfigurationGroupParameter>();

    public virtual ICollection<ConfigurationEntityTree> ConfigurationEntityTrees { get; set; } = new HashSet<ConfigurationEntityTree>();
}
