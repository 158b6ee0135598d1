namespace ElraRa.Infrastructure.Configuration
{
    /// <summary>
    /// Application settings by key, from the settings file (or the environment).
    /// </summary>
    public static class Config
    {
        public static T GetSettingByKey<T>(string key, T defaultValue)
        {
            return ConfigurationReaderHandler.Instance.GetValue(key, defaultValue, ConfigurationProviderTypesEnum.Xml);
        }
    }
}
