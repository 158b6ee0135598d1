/*
 * Entity for one configuration tree node: required machine, service, service id and module
 * strings, the EntityTypeId and GroupId foreign keys behind the two lazily loaded navigations, and
 * an optional ParentEntityId and guidkey.
 */
using System;

#nullable disable

namespace ElraRa.DataAccess.ServiceBrokerConfiguration
{
    public class ConfigurationEntityTree
    {
        public int Id { get; set; }
        public int EntityTypeId { get; set; }
        public int GroupId { get; set; }
        public string MachineName { get; set; }
        public string ServiceName { get; set; }
        public string ServiceId { get; set; }
        public string ModuleIdentifier { get; set; }
        public int? ParentEntityId { get; set; }
        public Guid? guidkey { get; set; }

        public virtual ConfigurationEntityTypes ConfigurationEntityTypes { get; set; }
        public virtual ConfigurationGroups ConfigurationGroups { get; set; }
    }
}
