/*
 * Records an issued session token with its issue time, user id, optional role and authentication
 * provider, plus any additional key-value parameters.
 */
using System;
using System.Collections.Generic;

#nullable disable
namespace ElraRa.DataAccess.ConfigurationDA;

public class UserSessionToken
{
    public long Id { get; set; }

    public string Token { get; set; }

    public DateTime IssueTime { get; set; }

    public int UserId { get; set; }

    public int? UserRole { get; set; }

    public string AuthenticationProvider { get; set; }

    public virtual ICollection<UserSessionTokenAdditionalParameter> UserSessionTokenAdditionalParameters { get; set; } = new HashSet<UserSessionTokenAdditionalParameter>();
}
