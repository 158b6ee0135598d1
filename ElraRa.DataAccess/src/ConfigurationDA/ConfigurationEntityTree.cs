/*
 * Node of the configuration tree: each row names a machine, service and module, belongs to one
 * entity type and one group, and can point to a parent through the nullable ParentEntityId.
 */
using System;

namespace ElraRa.DataAccess.ConfigurationDA;

public partial class ConfigurationEntityTree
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

    public virtual ConfigurationEntityType ConfigurationEntityType { get; set; }

    public virtual ConfigurationGroup ConfigurationGroup { get; set; }
}
