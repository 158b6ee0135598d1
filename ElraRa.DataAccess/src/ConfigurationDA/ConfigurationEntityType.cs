/*
 * Entity type with a title, reached from parameter links, groups and tree nodes; its three
 * collections start as empty sets rather than null, so a new instance can be added to at once.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ConfigurationDA;

public partial class ConfigurationEntityType
{
    public int Id { get; set; }

    public string Title { get; set; }

    public virtual ICollection<ConfigurationEntityParameter> ConfigurationEntityParameters { get; set; } = new HashSet<ConfigurationEntityParameter>();

    public virtual ICollection<ConfigurationGroup> ConfigurationGroups { get; set; } = new HashSet<ConfigurationGroup>();

    public virtual ICollection<ConfigurationEntityTree> ConfigurationEntityTrees { get; set; } = new HashSet<ConfigurationEntityTree>();
}
