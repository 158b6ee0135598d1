/*
 * Entity mirroring the AccountStates columns without UpdatedUtc or navigations, so each row is a
 * fixed snapshot tied only by the AccountId integer.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel;

public class AccountStatesHistory
{
    public int Id { get; set; }

    public int AccountId { get; set; }

    public string ExternalSystemName { get; set; }

    public string StateType { get; set; }

    public string StateValue { get; set; }

    public DateTime CreatedUtc { get; set; }

    public string AdditionalData { get; set; }
}
