/*
 * Value of one parameter type within one group, kept as a string whatever the parameter's kind.
 */
namespace ElraRa.DataAccess.ConfigurationDA;

public partial class ConfigurationGroupParameter
{
    public int Id { get; set; }

    public int GroupId { get; set; }

    public int ParameterId { get; set; }

    public string Value { get; set; }

    public virtual ConfigurationGroup ConfigurationGroup { get; set; }

    public virtual ConfigurationParameterType ConfigurationParameterType { get; set; }
}
