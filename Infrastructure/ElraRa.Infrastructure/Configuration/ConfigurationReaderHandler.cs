/*
 * Reads typed settings by key. An environment variable is checked first; for the file-based
 * providers, the settings file is checked next. The text found is converted to the requested type
 * with the invariant culture, and missing or empty text gives the caller's default.
 */
using System.ComponentModel;
using System.Globalization;
using System.Xml.Linq;
using ElraRa.Infrastructure.EnvironmentVariables;

namespace ElraRa.Infrastructure.Configuration
{
    /// <summary>
    /// Reads settings from environment variables and, for the Xml and FileBased providers, from the settings file
    /// (settings.xml beside the program, <c>&lt;settings&gt;&lt;add key="..." value="..." /&gt;&lt;/settings&gt;</c>);
    /// an environment variable of the same name wins over the file.
    /// </summary>
    public class ConfigurationReaderHandler
    {
        public const string SettingsFileName = "settings.xml";

        public static ConfigurationReaderHandler Instance { get; } = new ConfigurationReaderHandler();

        /// <summary>
        /// The settings file is parsed once, on the first file lookup, and then cached. If parsing
        /// throws, Lazy caches that exception, so every later file lookup rethrows it.
        /// </summary>
        private readonly Lazy<Dictionary<string, string>> _fileSettings = new Lazy<Dictionary<string, string>>(LoadSettingsFile);

        public T GetValue<T>(EnvironmentVariableTypesEnum key, T defaultValue = default, ConfigurationProviderTypesEnum provider = ConfigurationProviderTypesEnum.EnvironmentVariable)
        {
            return GetValue(key.ToString(), defaultValue, provider);
        }

        public T GetValue<T>(string key, T defaultValue = default, ConfigurationProviderTypesEnum provider = ConfigurationProviderTypesEnum.EnvironmentVariable)
        {
            // With the EnvironmentVariable provider, the file is never read.
            var value = Environment.GetEnvironmentVariable(key);
            if (value == null && provider != ConfigurationProviderTypesEnum.EnvironmentVariable)
            {
                // TryGetValue leaves value null when the key is absent from the file.
                _fileSettings.Value.TryGetValue(key, out value);
            }
            // An empty string also falls back to the default: GetValue("Port", 80) with Port set
            // to "" returns 80.
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }
            // Conversion uses the type's TypeConverter: "true" becomes a bool true and "42"
            // becomes an int 42. Text the converter can't parse throws.
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(null, CultureInfo.InvariantCulture, value);
        }

        private static Dictionary<string, string> LoadSettingsFile()
        {
            var path = Path.Combine(AppContext.BaseDirectory, SettingsFileName);
            // A missing file gives an empty dictionary, so file lookups return defaults instead of
            // failing.
            if (!File.Exists(path))
            {
                return new Dictionary<string, string>();
            }
            // Keys are compared case-sensitively. Two add elements with the same key make
            // ToDictionary throw, as does an add element without a key attribute.
            return XDocument.Load(path).Root.Elements("add")
                .ToDictionary(e => (string)e.Attribute("key"), e => (string)e.Attribute("value"));
        }
    }
}
