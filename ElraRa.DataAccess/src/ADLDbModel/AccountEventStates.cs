/*
 * Entity row linking an event type to one AccountStates record, with a creation time and nullable
 * update and notification-sent times.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel;

public class AccountEventStates
{
    public int Id { get; set; }

    public int AccountStateId { get; set; }

    public string EventType { get; set; }

    public DateTime? NotificationSent { get; set; }

    public DateTime CreatedUtc { get; set; }

    public DateTime? UpdatedUtc { get; set; }

    public virtual AccountStates AccountState { get; set; }
}
