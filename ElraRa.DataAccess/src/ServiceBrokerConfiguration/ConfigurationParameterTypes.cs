/*
 * Parameter type lookup with an id and a required title; ConfigurationGroupParameters lists the
 * group values of this type and starts as an empty HashSet.
 */
using System.Collections.Generic;

#nullable disable

namespace ElraRa.DataAccess.ServiceBrokerConfiguration
{
    public class ConfigurationParameterTypes
    {
        public ConfigurationParameterTypes()
        {
            ConfigurationGroupParameters = new HashSet<ConfigurationGroupParameters>();
        }

        public int Id { get; set; }
        public string Title { get; set; }

        public virtual ICollection<ConfigurationGroupParameters> ConfigurationGroupParameters { get; set; }
    }
}
