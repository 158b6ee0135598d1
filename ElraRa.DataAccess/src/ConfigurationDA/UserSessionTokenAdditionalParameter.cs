/*
 * One key-value pair attached to a session token through SessionTokenId, identified by its own
 * Guid RowId.
 */
using System;

#nullable disable
namespace ElraRa.DataAccess.ConfigurationDA;

public class UserSessionTokenAdditionalParameter
{
    public Guid RowId { get; set; }

    public long SessionTokenId { get; set; }

    public string ParameterKey { get; set; }

    public string ParameterValue { get; set; }

    public virtual UserSessionToken UserSessionToken { get; set; }
}
