/*
 * An account's event state plus notification preferences: per-state and once-per-state sending
 * flags, a notification flag, and the latest arm state value with a nullable time.
 */
using ElraRa.Infrastructure.Interfaces.Account;

namespace ElraRa.Infrastructure.Interfaces.KafkaEvents;


public interface IExternalSystemEventStateAndPreferences : IExternalSystemEventStates
{
    bool IsSentPerState { get; set; }
    bool IsSendNotification { get; set; }
    bool IsSendOncePerState { get; set; }
    string ArmStateValue { get; set; }
    DateTime? ArmStateLatestTime { get; set; }
}
