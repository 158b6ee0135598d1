/*
 * Settings for one queue: its name, lifetime flags, dead-letter exchange, instance number,
 * optional priority cap and binding keys.
 */
using ElraRa.Infrastructure.Interfaces.ServiceBroker;

namespace ElraRa.Infrastructure.ServiceBroker.Dto
{
    public class QueueConfiguration : IQueueConfiguration
    {
        public string QueueName { get; set; }

        public bool Durable { get; set; }

        public bool AutoDelete { get; set; }

        public bool Exclusive { get; set; }

        public string DlxExchange { get; set; }

        public int InstanceNumber { get; set; }

        public int? MaxPriority { get; set; }

        /// <summary>
        /// Get-only and created empty, so it is never null; add keys to it rather than replacing
        /// it.
        /// </summary>
        public List<string> BindingKeys { get; } = new List<string>();
    }
}
