namespace ServiceBroker.Infrastructure.Configuration
{
    /// <summary>
    /// The registration names of the broker consumers a service runs.
    /// </summary>
    public class ServiceBrokerConfigurationCollection : List<string>
    {
    }
}
