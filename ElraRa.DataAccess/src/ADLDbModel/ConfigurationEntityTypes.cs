/*
 * Titled type of configuration entity, listing both the tree nodes and the groups of that type.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class ConfigurationEntityTypes
    {
        /// <summary>
        /// Both collections start as empty sets rather than null.
        /// </summary>
        public ConfigurationEntityTypes()
        {
            ConfigurationEntityTree = new HashSet<ConfigurationEntityTree>();
            ConfigurationGroups = new HashSet<ConfigurationGroups>();
        }

        public int Id { get; set; }
        public string Title { get; set; } = null!;

        public virtual ICollection<ConfigurationEntityTree> ConfigurationEntityTree { get; set; }
        public virtual ICollection<ConfigurationGroups> ConfigurationGroups { get; set; }
    }
}
