/*
 * Titled parameter type, linked to the group parameter values that use it through
 * ConfigurationGroupParameters.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public class ConfigurationParameterTypes
    {
        public ConfigurationParameterTypes()
        {
            ConfigurationGroupParameters = new HashSet<ConfigurationGroupParameters>();
        }

        public int Id { get; set; }
        public string Title { get; set; } = null!;

        public virtual ICollection<ConfigurationGroupParameters> ConfigurationGroupParameters { get; set; }
    }
}
