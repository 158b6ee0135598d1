/*
 * Retry and timing settings for one sending method: the retry count, an initial sleep, a sleep per
 * retry and a timeout per retry, all in milliseconds.
 */
namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    public interface IPanelCommandsConfigurationTimeoutParameters
    {
        PanelCommandsConfigurationSendingMethodTypesEnum SendingMethodType { get; set; }
        int NumberOfRetries { get; set; }
        int InitialSleepMiliseconds { get; set; }
        int SleepPerRetryMiliseconds { get; set; }
        int TimeoutPerRetryMiliseconds { get; set; }
    }
}
