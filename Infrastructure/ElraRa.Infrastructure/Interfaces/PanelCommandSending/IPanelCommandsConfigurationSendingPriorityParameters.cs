/*
 * A collection of sending-method priorities that can be filled in bulk. It can be narrowed for one
 * account, given whether that account's UDP commands service is enabled.
 */
namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    public interface IPanelCommandsConfigurationSendingPriorityParameters : ICollection<PanelCommandsConfigurationSendingMethodPriority>
    {
        IPanelCommandsConfigurationSendingPriorityParameters FilterByAccount(int panelAccountId, bool udpCommandsServiceEnabled);
        void AddRange(IEnumerable<PanelCommandsConfigurationSendingMethodPriority> collectionToAdd);
    }
}
