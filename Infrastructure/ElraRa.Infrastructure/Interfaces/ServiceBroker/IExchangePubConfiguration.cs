/*
 * A publishing exchange that adds a list of dead-letter exchange configurations.
 */
namespace ElraRa.Infrastructure.Interfaces.ServiceBroker
{
    public interface IExchangePubConfiguration : IExchangeDlxConfiguration
    {
        List<IExchangeDlxConfiguration> DlxConfiguration { get; }
    }
}
