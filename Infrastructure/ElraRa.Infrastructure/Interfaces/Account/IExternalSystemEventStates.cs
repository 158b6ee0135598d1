/*
 * Contract for one account's external-system state record, implemented by
 * ExternalSystemEventStates with the same settable members.
 */
namespace ElraRa.Infrastructure.Interfaces.Account;

public interface IExternalSystemEventStates
{
    int AccountId { get; set; }
    int? AccountStateId { get; set; }
    string StateType { get; set; }
    string StateValue { get; set; }
    string AdditionalData { get; set; }
    DateTime? StateLatestTime { get; set; }
}
