using Newtonsoft.Json;

namespace ElraRa.Infrastructure.Interfaces.ConfigurationFileCreation
{
    /// <summary>
    /// A panel's configuration attributes as kept in one PanelAttributes row (JSON).
    /// </summary>
    public class PanelConfigurationAttributes
    {
        public PanelConfigurationData PanelData { get; set; } = new PanelConfigurationData();

        public string ToDbString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public PanelConfigurationAttributes LoadFromString(string dbString)
        {
            return JsonConvert.DeserializeObject<PanelConfigurationAttributes>(dbString) ?? new PanelConfigurationAttributes();
        }
    }
}
