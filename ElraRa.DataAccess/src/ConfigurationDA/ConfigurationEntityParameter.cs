/*
 * Link row pairing an entity type with a parameter type through EntityId, ParameterId and their
 * navigations.
 */
namespace ElraRa.DataAccess.ConfigurationDA;

public partial class ConfigurationEntityParameter
{
    public int Id { get; set; }

    public int EntityId { get; set; }

    public int ParameterId { get; set; }

    public virtual ConfigurationEntityType ConfigurationEntityType { get; set; }

    public virtual ConfigurationParameterType ConfigurationParameterType { get; set; }
}
