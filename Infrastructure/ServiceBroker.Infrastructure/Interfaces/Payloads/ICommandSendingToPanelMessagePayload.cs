using ElraRa.Infrastructure.Enums;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    /// <summary>
    /// A command's bytes for the UDP sending service, with the communication module to use.
    /// </summary>
    public interface ICommandSendingToPanelMessagePayload : IServerMessagePayload
    {
        PanelCommunicationModuleTypes CommunicationType { get; set; }
        byte[] Command { get; set; }
        int PanelAccount { get; set; }
    }
}
