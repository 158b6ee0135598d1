/*
 * Entity for one key/value pair attached to a UserSessionToken through SessionTokenId. The value
 * may be null.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class UserSessionTokenAdditionalParameters
{
    public Guid RowId { get; set; }

    public long SessionTokenId { get; set; }

    public string ParameterKey { get; set; } = null!;

    public string? ParameterValue { get; set; }

    public virtual UserSessionToken SessionToken { get; set; } = null!;
}
