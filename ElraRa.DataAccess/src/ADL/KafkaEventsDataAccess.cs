/*
 * Persists events from an external system and the account states they carry, and reads back an
 * account's latest state together with the notification filter that applies to it. SaveEvent and
 * the two lookups each open their own HC_DBEntities context. The Save*State methods instead hand a
 * state key (EventType.ToString()) and a value to IAccountsDataAccess.SaveAccountState. SaveEvent
 * can link an event row to a state id by the event's runtime class name. The preferences lookup
 * later reads those links to report whether that kind of event was already recorded for the
 * current state.
 */
using PostSharp.Patterns.Diagnostics;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Infrastructure;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.KafkaEvents;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.Account;

namespace ElraRa.DataAccess.ADL
{
	public class KafkaEventsDataAccess : IExternalSystemEventsDataAccess
	{
		private readonly IAccountsDataAccess _accountsDataAccess;

		public KafkaEventsDataAccess(IAccountsDataAccess accountsDataAccess)
		{
			_accountsDataAccess = accountsDataAccess;
		}

		/// <summary>
		/// Adds the raw log row and, when accountStateId is given, an AccountEventStates link
		/// stamped with ServerUtcTime as its sent, created and updated times. Both rows go out in
		/// the single SaveChanges call, so a failure there stores neither.
		/// </summary>
		[Log]
		public void SaveEvent(IExternalSystemEvent kafkaEvent, int? accountStateId, string serializedEvent)
		{
			using (HC_DBEntities dbContext = new HC_DBEntities())
			{
				dbContext.LogEvents.Add(new LogEvents()
				{
					Account = kafkaEvent.AccountNumber,
					EventDate = kafkaEvent.EventDate,
					EventUtcDate = kafkaEvent.EventUtcDate,
					EventType = kafkaEvent.EventType.ToString(),
					RawData = serializedEvent,
					ServerDate = kafkaEvent.ServerTime,
					ServerUtcDate = kafkaEvent.ServerUtcTime
				});

				if (accountStateId != null)
				{
					// EventType here is the runtime class name, not the enum text, because
					// GetAccountStateForEventWithPreferences matches these rows by class name to
					// decide IsSentPerState.
					dbContext.AccountEventStates.Add(new AccountEventStates()
					{
						AccountStateId = accountStateId.Value,
						EventType = kafkaEvent.GetType().Name,
						NotificationSent = kafkaEvent.ServerUtcTime,
						CreatedUtc = kafkaEvent.ServerUtcTime,
						UpdatedUtc = kafkaEvent.ServerUtcTime
					});
				}

				dbContext.SaveChanges();
			}
		}

		/// <summary>
		/// Stores the PanicType text as the state value, keyed by the event type text and dated
		/// with the event's UTC date.
		/// </summary>
		[Log]
		public void SaveAccountPanicState(IExternalSystemEventPanic kafkaEventPanic)
		{
			_accountsDataAccess.SaveAccountState(kafkaEventPanic.AccountNumber, kafkaEventPanic.ExternalSystemName,
				kafkaEventPanic.EventType.ToString(), kafkaEventPanic.PanicType.ToString(), null, kafkaEventPanic.EventUtcDate);
		}

		/// <summary>
		/// Same as the panic case, with ArmyType as the state value.
		/// </summary>
		[Log]
		public void SaveAccountArmState(IExternalSystemEventArm kafkaEventArm)
		{
			_accountsDataAccess.SaveAccountState(kafkaEventArm.AccountNumber, kafkaEventArm.ExternalSystemName,
				kafkaEventArm.EventType.ToString(), kafkaEventArm.ArmyType.ToString(), null, kafkaEventArm.EventUtcDate);
		}

		[Log]
		public void SaveAccountBitWiseState(IExternalSystemEvent kafkaEvent)
		{
			// Events without a BitValue leave state untouched; a BitValue of 5 would be stored as
			// the string "5".
			if (kafkaEvent.BitValue.HasValue)
			{
				_accountsDataAccess.SaveAccountState(kafkaEvent.AccountNumber, kafkaEvent.ExternalSystemName,
					kafkaEvent.EventType.ToString(), kafkaEvent.BitValue.Value.ToString(), null, kafkaEvent.EventUtcDate);
			}
		}

		[Log]
		public IExternalSystemEventStateAndPreferences GetAccountStateForEventWithPreferences(IExternalSystemEvent kafkaEvent)
		{
			using (HC_DBEntities dbContext = new HC_DBEntities())
			{
				// The state is looked up by EventType.ToString(), the key the Save*State methods
				// write; event rows and filters are keyed by the event's runtime class name.
				string eventType = kafkaEvent.GetType().Name;
				string stateType = kafkaEvent.EventType.ToString();
				IExternalSystemEventStateAndPreferences statePreferences =
					IocManager.Instance.Resolve<IExternalSystemEventStateAndPreferences>();

				// A missing account throws instead of returning an empty result, so a returned
				// object always has AccountId set.
				Accounts account = dbContext.Accounts.FirstOrDefault(o => o.AccountNumber == kafkaEvent.AccountNumber);
				if (account == null)
				{
					throw new Exception($"Missing account number {kafkaEvent.AccountNumber}");
				}
				statePreferences.AccountId = account.Id;

				//get the latest state per accountId,Alarmed info
				AccountStates accountState = dbContext.AccountStates
					.Where(o => o.AccountId == account.Id && o.ExternalSystemName == kafkaEvent.ExternalSystemName && o.StateType == stateType)
					.OrderByDescending(o => o.UpdatedUtc)
					.FirstOrDefault();
				if (accountState == null)
				{
					statePreferences.IsSentPerState = false;
				}
				else
				{
					statePreferences.AccountStateId = accountState.Id;
					statePreferences.StateType = accountState.StateType;
					statePreferences.StateValue = accountState.StateValue;
					statePreferences.StateLatestTime = accountState.UpdatedUtc;
					IEnumerable<AccountEventStates> accountEvents =
						accountState.AccountEventStates.Where(o => o.EventType == eventType);
					// For example, SaveEvent(e, 42, ...) leaves a link row with state 42 and e's
					// class name. A later event of the same class whose latest state is still 42
					// gets true. One whose latest state is a newer row with no such links gets
					// false.
					statePreferences.IsSentPerState = accountEvents.Any();
				}

				//get the latest Arm info
				string armStateType = ExternalSystemEventTypesEnum.Arm.ToString();
				AccountStates accountArmState = dbContext.AccountStates
					.Where(o => o.AccountId == account.Id && o.ExternalSystemName == kafkaEvent.ExternalSystemName && o.StateType == armStateType)
					.OrderByDescending(o => o.UpdatedUtc)
					.FirstOrDefault();

				// The filter row depends on the arm state. With no Arm row, the filter with empty
				// StateType and StateValue is used. Otherwise it is the one matching "Arm" and the
				// latest arm value. When no filter row matches, both flags are false.
				if (accountArmState == null)
				{
					//in this case no state, but EventFilterState exists (which is irrelevant!)
					ExternalSystemEventFilterStateModes eventFilter = dbContext.ExternalSystemEventFilterStateModes.FirstOrDefault(o => o.EventType == eventType && o.StateType == String.Empty && o.StateValue == String.Empty);
					statePreferences.IsSendNotification = eventFilter != null && eventFilter.IsSendNotification;
					statePreferences.IsSendOncePerState = eventFilter != null && eventFilter.IsSendOncePerState;
					statePreferences.StateLatestTime = null;
				}
				else
				{
					statePreferences.ArmStateValue = accountArmState.StateValue;
					statePreferences.ArmStateLatestTime = accountArmState.UpdatedUtc;
					ExternalSystemEventFilterStateModes eventFilter = dbContext.ExternalSystemEventFilterStateModes.FirstOrDefault(o => o.EventType == eventType && o.StateType == accountArmState.StateType && o.StateValue == accountArmState.StateValue);
					statePreferences.IsSendNotification = eventFilter != null && eventFilter.IsSendNotification;
					statePreferences.IsSendOncePerState = eventFilter != null && eventFilter.IsSendOncePerState;
				}
				return statePreferences;
			}
		}

		[Log]
		public IExternalSystemEventStates GetAccountStateForEvent(IExternalSystemEvent kafkaEvent)
		{
			using (HC_DBEntities dbContext = new HC_DBEntities())
			{
				// Like GetAccountStateForEventWithPreferences, this lookup matches StateType
				// against EventType.ToString(), the same key the Save*State methods write.
				string eventType = kafkaEvent.EventType.ToString();
				IExternalSystemEventStates statePreferences =
					IocManager.Instance.Resolve<IExternalSystemEventStates>();

				Accounts account = dbContext.Accounts.FirstOrDefault(o => o.AccountNumber == kafkaEvent.AccountNumber);
				if (account == null)
				{
					throw new Exception($"Missing account number {kafkaEvent.AccountNumber}");
				}
				statePreferences.AccountId = account.Id;

				//get the latest state per accountId,Alarmed info
				AccountStates accountState = dbContext.AccountStates
					.Where(o => o.AccountId == account.Id && o.ExternalSystemName == kafkaEvent.ExternalSystemName && o.StateType == eventType)
					.OrderByDescending(o => o.UpdatedUtc)
					.FirstOrDefault();
				// With no state row, only AccountId is set; the other properties keep whatever the
				// resolved instance already holds.
				if (accountState != null)
				{
					statePreferences.AccountStateId = accountState.Id;
					statePreferences.StateType = accountState.StateType;
					statePreferences.StateValue = accountState.StateValue;
					statePreferences.StateLatestTime = accountState.UpdatedUtc;
				}
				return statePreferences;
			}
		}
	}
}
