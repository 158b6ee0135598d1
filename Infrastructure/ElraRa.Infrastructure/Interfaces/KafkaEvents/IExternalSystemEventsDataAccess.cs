/*
 * Persistence for external system events. SaveEvent stores an event with its serialized text and
 * an optional account state id. The panic, arm and bitwise methods save account state from an
 * event. The two Get methods read an event's account state, with or without preferences.
 */
using ElraRa.Infrastructure.Interfaces.Account;

namespace ElraRa.Infrastructure.Interfaces.KafkaEvents;

public interface IExternalSystemEventsDataAccess
{
    void SaveEvent(IExternalSystemEvent kafkaEvent, int? accountStateId, string serializedEvent);
    void SaveAccountPanicState(IExternalSystemEventPanic kafkaEventPanic);
    void SaveAccountArmState(IExternalSystemEventArm kafkaEventArm);
    void SaveAccountBitWiseState(IExternalSystemEvent kafkaEvent);
    IExternalSystemEventStateAndPreferences GetAccountStateForEventWithPreferences(IExternalSystemEvent kafkaEvent);
    IExternalSystemEventStates GetAccountStateForEvent(IExternalSystemEvent kafkaEvent);
}
