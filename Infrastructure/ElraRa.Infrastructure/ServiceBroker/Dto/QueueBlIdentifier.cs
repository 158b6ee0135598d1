/*
 * Holds one BlName string, nested inside QueueBlManagerIdentifier beside a manager name.
 */
namespace ElraRa.Infrastructure.ServiceBroker.Dto
{
    public class QueueBlIdentifier
    {
        public string BlName { get; set; }
    }
}
