/*
 * Pairs a manager name with a QueueBlIdentifier; ExchangeSubConfiguration maps strings to
 * instances of it.
 */
namespace ElraRa.Infrastructure.ServiceBroker.Dto
{
    public class QueueBlManagerIdentifier
    {
        public string ManagerName { get; set; }

        public QueueBlIdentifier QueueBlIdentifier { get; set; }
    }
}
