namespace ElraRa.Infrastructure.Configuration
{
    /// <summary>
    /// Where a setting is read from: the environment, or the settings file that the Host ships.
    /// </summary>
    public enum ConfigurationProviderTypesEnum
    {
        EnvironmentVariable,
        Xml,
        FileBased
    }
}
