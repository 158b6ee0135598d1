namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    public interface IPanelCommandsConfigurationSendingPriorityParameters : ICollection<PanelCommandsConfigurationSendingMethodPriority>
    {
    }
}
