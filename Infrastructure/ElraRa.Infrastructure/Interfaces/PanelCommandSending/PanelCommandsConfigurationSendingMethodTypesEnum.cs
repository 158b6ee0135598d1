namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    public enum PanelCommandsConfigurationSendingMethodTypesEnum
    {
        PanelSendingMethodSendReceive,
        UdpEthernet,
        UdpCellular,
        Sms
    }
}
