/*
 * An exchange's name and type with its queue configurations. The queue list is created empty and
 * is get-only, so callers add to it rather than assign one.
 */
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.ServiceBroker;

namespace ElraRa.Infrastructure.ServiceBroker.Dto
{
    public class ExchangeDlxConfiguration : IExchangeDlxConfiguration
    {
        public string ExchangeName { get; set; }

        public ExchangeTypeEnum ExchangeType { get; set; }

        public List<IQueueConfiguration> QueuesConfiguration { get; } = new List<IQueueConfiguration>();
    }
}
