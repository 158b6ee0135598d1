namespace ElraRa.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// A panel's configuration values, key -> value.
    /// </summary>
    public class PanelConfigurationData : Dictionary<string, string>
    {
        public void AddOrUpdate(string key, string addValue, string updateValue)
        {
            this[key] = ContainsKey(key) ? updateValue : addValue;
        }
    }
}
