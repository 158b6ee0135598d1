/*
 * Entity for an issued session token string tied to a user id, with an optional role and
 * authentication provider.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class UserSessionToken
{
    public long Id { get; set; }

    public string Token { get; set; } = null!;

    public DateTime IssueTime { get; set; }

    public int UserId { get; set; }

    public int? UserRole { get; set; }

    public string? AuthenticationProvider { get; set; }

    /// <summary>
    /// This starts as an empty HashSet, so a new token can take key/value parameters without a null
    /// check.
    /// </summary>
    public virtual ICollection<UserSessionTokenAdditionalParameters> UserSessionTokenAdditionalParameters { get; set; } = new HashSet<UserSessionTokenAdditionalParameters>();
}
