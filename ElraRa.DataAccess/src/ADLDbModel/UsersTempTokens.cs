/*
 * Entity for a token string issued at IssueTime to a CmsUserTbl user, keyed by a Guid.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class UsersTempTokens
{
    public Guid Id { get; set; }

    public string Token { get; set; } = null!;

    public int UserId { get; set; }

    public DateTime IssueTime { get; set; }

    public virtual CmsUserTbl CmsUserTbl { get; set; } = null!;
}
