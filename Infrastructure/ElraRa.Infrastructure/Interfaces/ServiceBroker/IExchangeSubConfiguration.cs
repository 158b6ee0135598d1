/*
 * A subscribing exchange that adds a no-ack flag and a list of pairs of a string and a
 * QueueBlManagerIdentifier.
 */
using ElraRa.Infrastructure.ServiceBroker.Dto;

namespace ElraRa.Infrastructure.Interfaces.ServiceBroker
{
    public interface IExchangeSubConfiguration : IExchangePubConfiguration
    {
        bool NoAck { get; set; }

        List<Tuple<string, QueueBlManagerIdentifier>> BlWrapperManagerToQueue { get; }
    }
}
