/*
 * One queue's settings: name, the durable, auto-delete and exclusive flags, a dead-letter
 * exchange, an instance number, an optional max priority and a list of binding keys.
 */
namespace ElraRa.Infrastructure.Interfaces.ServiceBroker
{
    public interface IQueueConfiguration
    {
        string QueueName { get; set; }

        bool Durable { get; set; }

        bool AutoDelete { get; set; }

        bool Exclusive { get; set; }

        string DlxExchange { get; set; }

        int InstanceNumber { get; set; }

        int? MaxPriority { get; set; }

        List<string> BindingKeys { get; }
    }
}
