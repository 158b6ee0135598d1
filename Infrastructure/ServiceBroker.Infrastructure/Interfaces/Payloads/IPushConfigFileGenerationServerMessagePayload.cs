/*
 * Push-config file generation payload for one account identifier.
 */
namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    public interface IPushConfigFileGenerationServerMessagePayload : IServerMessagePayload
    {
        string AccountIdentifier { get; set; }
    }
}
