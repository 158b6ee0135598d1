/*
 * An exchange's name and type, with the queues configured under it. The publish and subscribe
 * exchange configurations build on it.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.ServiceBroker
{
    public interface IExchangeDlxConfiguration
    {
        string ExchangeName { get; set; }

        ExchangeTypeEnum ExchangeType { get; set; }

        List<IQueueConfiguration> QueuesConfiguration { get; }
    }
}
