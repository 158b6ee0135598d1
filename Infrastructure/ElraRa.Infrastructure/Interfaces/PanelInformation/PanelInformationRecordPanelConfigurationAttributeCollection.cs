/*
 * A string-keyed attribute map that can be handed out for saving or for conversion, or written as
 * a single JSON text.
 */
using Newtonsoft.Json;

namespace ElraRa.Infrastructure.Interfaces.PanelInformation
{
    /// <summary>
    /// The additional attributes a panel reports (key -> value), as reported.
    /// </summary>
    public class PanelInformationRecordPanelConfigurationAttributeCollection : Dictionary<string, string>
    {
        public const string PanelAdditionalAttributesKeyName = "PanelAdditionalAttributes";
        public const string PanelAdditionalAttributesKeyNameRaw = "PanelAdditionalAttributesRaw";

        /// <summary>
        /// This method and GetAttributesForConverter return the collection itself, not a copy, so
        /// writes through the returned IDictionary change this collection.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> GetAttributesForDbSave()
        {
            return this;
        }

        public IDictionary<string, string> GetAttributesForConverter()
        {
            return this;
        }

        /// <summary>
        /// Newtonsoft writes the dictionary as a JSON object: a key a with the value 1 becomes
        /// {"a":"1"}.
        /// </summary>
        public string ToDbStringRaw()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
