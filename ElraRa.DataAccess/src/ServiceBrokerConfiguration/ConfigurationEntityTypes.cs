/*
 * Entity type lookup with an id and a required title; its two collections are the inverse ends of
 * the tree-node and group relations and start as empty HashSets on a new instance.
 */
using System.Collections.Generic;

#nullable disable

namespace ElraRa.DataAccess.ServiceBrokerConfiguration
{
    public class ConfigurationEntityTypes
    {
        public ConfigurationEntityTypes()
        {
            ConfigurationEntityTree = new HashSet<ConfigurationEntityTree>();
            ConfigurationGroups = new HashSet<ConfigurationGroups>();
        }

        public int Id { get; set; }
        public string Title { get; set; }

        public virtual ICollection<ConfigurationEntityTree> ConfigurationEntityTree { get; set; }
        public virtual ICollection<ConfigurationGroups> ConfigurationGroups { get; set; }
    }
}
