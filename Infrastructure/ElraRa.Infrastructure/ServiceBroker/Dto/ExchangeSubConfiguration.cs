/*
 * Subscriber exchange settings: the publisher settings plus an acknowledgement flag and queue
 * mappings.
 */
using ElraRa.Infrastructure.Interfaces.ServiceBroker;

namespace ElraRa.Infrastructure.ServiceBroker.Dto
{
    public class ExchangeSubConfiguration : ExchangePubConfiguration, IExchangeSubConfiguration
    {
        public bool NoAck { get; set; }

        /// <summary>
        /// Get-only and created with the object, so it is never null; fill it with Add.
        /// </summary>
        public List<Tuple<string, QueueBlManagerIdentifier>> BlWrapperManagerToQueue { get; } = new List<Tuple<string, QueueBlManagerIdentifier>>();
    }
}
