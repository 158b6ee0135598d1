/*
 * Join entity storing one required string Value for a parameter type within a group, through the
 * GroupId and ParameterId foreign keys and their navigations.
 */
#nullable disable

namespace ElraRa.DataAccess.ServiceBrokerConfiguration
{
    public class ConfigurationGroupParameters
    {
        public int Id { get; set; }
        public int GroupId { get; set; }
        public int ParameterId { get; set; }
        public string Value { get; set; }

        public virtual ConfigurationGroups ConfigurationGroups { get; set; }
        public virtual ConfigurationParameterTypes ConfigurationParameterTypes { get; set; }
    }
}
