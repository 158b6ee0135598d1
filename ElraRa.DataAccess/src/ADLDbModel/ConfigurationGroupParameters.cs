/*
 * One parameter value in a configuration group; GroupId and ParameterId select the group and the
 * parameter type, and Value holds the setting as a string.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public class ConfigurationGroupParameters
    {
        public int Id { get; set; }
        public int GroupId { get; set; }
        public int ParameterId { get; set; }
        public string Value { get; set; } = null!;

        public virtual ConfigurationGroups ConfigurationGroups { get; set; } = null!;
        public virtual ConfigurationParameterTypes ConfigurationParameterTypes { get; set; } = null!;
    }
}
