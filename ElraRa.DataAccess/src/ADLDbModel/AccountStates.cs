/*
 * Entity holding one typed state value for an account, as reported by a named external system,
 * with optional extra text in AdditionalData.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel;

public class AccountStates
{
    public int Id { get; set; }

    public int AccountId { get; set; }

    public string ExternalSystemName { get; set; }

    public string StateType { get; set; }

    public string StateValue { get; set; }

    public DateTime CreatedUtc { get; set; }

    public DateTime? UpdatedUtc { get; set; }

    public string AdditionalData { get; set; }

    public virtual Accounts Account { get; set; }

    /// <summary>
    /// Starts as an empty set, so children can be added to a new instance without a null check.
    /// </summary>
    public virtual ICollection<AccountEventStates> AccountEventStates { get; set; } = new HashSet<AccountEventStates>();
}
