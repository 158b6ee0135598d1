/*
 * Titled parameter type, referenced both by entity-type link rows and by group rows that carry a
 * value for it.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ConfigurationDA;

public partial class ConfigurationParameterType
{
    public int Id { get; set; }

    public string Title { get; set; }

    public virtual ICollection<ConfigurationEntityParameter> ConfigurationEntityParameters { get; set; } = new HashSet<ConfigurationEntityParameter>();

    public virtual ICollection<ConfigurationGroupParameter> ConfigurationGroupParameters { get; set; } = new HashSet<ConfigurationGroupParameter>();
}
