namespace ElraRa.Infrastructure.Enums.ExternalParty
{
    /// <summary>Account statuses of the Bralatra vendor, matched by name against the status display name.</summary>
    public enum BralatraAccountStatusesEnum
    {
        AccountLost,
        AccountInboxing
    }
}
