/*
 * Node in a configuration tree; each node has an entity type, a configuration group, an optional
 * parent through ParentEntityId, and machine, service and module identifiers.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class ConfigurationEntityTree
    {
        public int Id { get; set; }
        public int EntityTypeId { get; set; }
        public int GroupId { get; set; }
        public string MachineName { get; set; } = null!;
        public string ServiceName { get; set; } = null!;
        public string ServiceId { get; set; } = null!;
        public string ModuleIdentifier { get; set; } = null!;
        /// <summary>
        /// A null ParentEntityId marks a node with no parent; the parent link is only an id, with
        /// no navigation property.
        /// </summary>
        public int? ParentEntityId { get; set; }
        public Guid? guidkey { get; set; }

        public virtual ConfigurationEntityTypes ConfigurationEntityTypes { get; set; } = null!;
        public virtual ConfigurationGroups ConfigurationGroups { get; set; } = null!;
    }
}
