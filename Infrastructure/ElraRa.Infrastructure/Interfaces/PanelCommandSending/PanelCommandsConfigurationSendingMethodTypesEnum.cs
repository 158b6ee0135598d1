namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    /// <summary>
    /// A channel a command is sent to a panel by. SerialPort and Udp, the names the per-account filter drops the UDP
    /// channels by, are the cellular (communicator) and the Ethernet UDP channel; declared after them, the senders'
    /// names stay the ones a value is written with.
    /// </summary>
    public enum PanelCommandsConfigurationSendingMethodTypesEnum
    {
        PanelSendingMethodSendReceive,
        UdpEthernet,
        UdpCellular,
        Sms,
        SerialPort = UdpCellular,
        Udp = UdpEthernet
    }
}
