/*
 * Three strings for a connection-configuration loader; as a record, two instances with equal
 * strings compare equal.
 */
namespace ElraRa.Infrastructure.ServiceBroker.Dto
{
    public record QueueConnectionConfigurationLoaderParameters
    {
        public string ServiceName { get; set; }

        public string ServiceIdentifier { get; set; }

        public string ModuleIdentifier { get; set; }
    }
}
