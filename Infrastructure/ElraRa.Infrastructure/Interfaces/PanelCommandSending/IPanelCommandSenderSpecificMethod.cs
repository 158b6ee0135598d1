namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    /// <summary>
    /// One sending channel, registered under its SendingMethod's name.
    /// </summary>
    public interface IPanelCommandSenderSpecificMethod
    {
        PanelCommandsConfigurationSendingMethodTypesEnum SendingMethod { get; }

        void SendCommandToPanel(int panelAccountId, IPanelCommandMessage command);
    }
}
