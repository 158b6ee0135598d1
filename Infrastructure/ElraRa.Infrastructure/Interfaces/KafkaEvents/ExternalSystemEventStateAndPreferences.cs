/*
 * An account's state for an external system event, extended with the per-state and notification
 * sending flags and the latest arm state value and its optional time; it implements the interface
 * that GetAccountStateForEventWithPreferences returns.
 */
using ElraRa.Infrastructure.Interfaces.Account;

namespace ElraRa.Infrastructure.Interfaces.KafkaEvents
{
    public class ExternalSystemEventStateAndPreferences : ExternalSystemEventStates, IExternalSystemEventStateAndPreferences
    {
        public bool IsSentPerState { get; set; }
        public bool IsSendNotification { get; set; }
        public bool IsSendOncePerState { get; set; }
        public string ArmStateValue { get; set; }
        public DateTime? ArmStateLatestTime { get; set; }
    }
}
