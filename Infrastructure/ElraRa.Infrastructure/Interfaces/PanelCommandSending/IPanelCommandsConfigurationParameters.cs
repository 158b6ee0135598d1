/*
 * Bundles the command-sending settings: the timeouts for each sending method, the sending-method
 * priorities, and the per-account check of whether the UDP commands service is enabled.
 */
namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    public interface IPanelCommandsConfigurationParameters
    {
        IPanelCommandsConfigurationTimeoutParametersCollection TimeoutParameters { get; set; }
        IPanelCommandsConfigurationSendingPriorityParameters PriorityParameters { get; set; }
        IUdpCommandsServiceEnabledConfiguration UdpCommandsServiceEnabledConfiguration { get; set; }
    }
}
