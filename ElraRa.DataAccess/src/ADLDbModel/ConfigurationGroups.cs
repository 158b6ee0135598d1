/*
 * Group of configuration parameters owned by an entity type through EntityId, referenced by tree
 * nodes and holding its parameter values.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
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
        /// <summary>
        /// An optional Guid key beside the int Id; ConfigurationEntityTree has a field of the same
        /// name.
        /// </summary>
        public Guid? guidkey { get; set; }

        /// <summary>
        /// This navigation is named Entity to match EntityId, not ConfigurationEntityTypes as in
        /// the other classes.
        /// </summary>
        public virtual ConfigurationEntityTypes Entity { get; set; } = null!;
        public virtual ICollection<ConfigurationEntityTree> ConfigurationEntityTree { get; set; }
        public virtual ICollection<ConfigurationGroupParameters> ConfigurationGroupParameters { get; set; }
    }
}
