/*
 * Push-config payload holding one panel account's state as an integer.
 */
namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    public interface IPushConfigPanelStateServerMessagePayload : IServerMessagePayload
    {
        string PanelAccount { get; set; }

        int PushConfigState { get; set; }
    }
}
