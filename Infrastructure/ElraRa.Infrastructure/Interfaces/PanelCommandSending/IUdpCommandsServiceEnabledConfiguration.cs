/*
 * Answers, for each account, whether the UDP commands service is enabled.
 */
namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    public interface IUdpCommandsServiceEnabledConfiguration
    {
        bool IsUdpCommandsServiceEnabled(int accountId);
    }
}
