namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    public interface IUdpCommandsServiceEnabledConfiguration
    {
    }
}
