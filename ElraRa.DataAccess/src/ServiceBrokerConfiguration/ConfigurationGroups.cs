/*
 * Group of parameters that belongs to one entity type through EntityId and the Entity navigation,
 * with an optional guidkey. Its tree-node and parameter collections start empty on a new instance
 * and can be filled by lazy loading when read.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace ElraRa.DataAccess.ServiceBrokerConfiguration
{
    public class ConfigurationGroups
    {
        public ConfigurationGroups()
        {
            ConfigurationEntityTree = new HashSet<ConfigurationEntityTree>();
            ConfigurationGroupParameters = new HashSet<ConfigurationGroupParameters>();
        }

        public int Id { get; set; }
        public int EntityId { get; set; }
        public Guid? guidkey { get; set; }

        public virtual ConfigurationEntityTypes Entity { get; set; }
        public virtual ICollection<ConfigurationEntityTree> ConfigurationEntityTree { get; set; }
        public virtual ICollection<ConfigurationGroupParameters> ConfigurationGroupParameters { get; set; }
    }
}
