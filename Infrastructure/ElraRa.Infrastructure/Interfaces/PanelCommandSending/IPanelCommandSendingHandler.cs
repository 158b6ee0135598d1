namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    /// <summary>
    /// Sends a command to a panel over the configured channels and waits for the panel's reply.
    /// </summary>
    public interface IPanelCommandSendingHandler
    {
        SendCommandToPanelResultDto SendCommandToPanel(int panelAccountId, IPanelCommandMessage command, IPanelCommandMessageId commandMessageId);

        bool CanPanelReceiveCommand(int panelId);
    }
}
