/*
 * Adds to the exchange settings a get-only, initially empty list of IExchangeDlxConfiguration
 * entries that callers fill.
 */
using ElraRa.Infrastructure.Interfaces.ServiceBroker;

namespace ElraRa.Infrastructure.ServiceBroker.Dto
{
    public class ExchangePubConfiguration : ExchangeDlxConfiguration, IExchangePubConfiguration
    {
        public List<IExchangeDlxConfiguration> DlxConfiguration { get; } = new List<IExchangeDlxConfiguration>();
    }
}
