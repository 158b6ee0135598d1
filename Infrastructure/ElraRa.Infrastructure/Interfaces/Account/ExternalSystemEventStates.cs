/*
 * Settable record of one account's external-system state: type, value, extra data and latest time;
 * AccountStateId and StateLatestTime may be null.
 */
namespace ElraRa.Infrastructure.Interfaces.Account
{
    public class ExternalSystemEventStates : IExternalSystemEventStates
    {
        public int AccountId { get; set; }
        public int? AccountStateId { get; set; }
        public string StateType { get; set; }
        public string StateValue { get; set; }
        public string AdditionalData { get; set; }
        public DateTime? StateLatestTime { get; set; }
    }
}
