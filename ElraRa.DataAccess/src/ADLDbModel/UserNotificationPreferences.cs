/*
 * Entity linking a CmsUserTbl user to a communication channel and an event group, optionally
 * scoped to one account.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class UserNotificationPreferences
{
    public int Id { get; set; }

    public int UserId { get; set; }

    /// <summary>
    /// When this is null, Account is null. The other three navigations are non-nullable.
    /// </summary>
    public int? AccountId { get; set; }

    public int CommunicationChannelId { get; set; }

    public int EventGroupId { get; set; }

    public DateTime CreatedUtc { get; set; }

    public DateTime UpdatedUtc { get; set; }

    public virtual Accounts? Account { get; set; }

    public virtual CommunicationChannelTypes CommunicationChannelTypes { get; set; } = null!;

    public virtual EventGroups EventGroup { get; set; } = null!;

    public virtual CmsUserTbl User { get; set; } = null!;
}
