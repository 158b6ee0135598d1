namespace ElraRa.Infrastructure.Configuration
{
    /// <summary>
    /// Where a setting is read from: the environment, or the settings file that the Host ships; XML is another spelling of Xml.
    /// </summary>
    public enum ConfigurationProviderTypesEnum
    {
        EnvironmentVariable,
        Xml,
        XML = Xml,
        FileBased
    }
}
