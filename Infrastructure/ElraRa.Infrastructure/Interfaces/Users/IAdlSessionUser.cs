/*
 * Session contract for a signed-in user: ids, a settable role, when the token was issued, the
 * token string, and external-party token parameters.
 */
using System;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;

namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IAdlSessionUser
    {
        int UserId { get; set; }
        int VendorId { get; set; }
        AdlUserRolesEnum Role { get; set; }
        DateTime IssueTime { get; set; }
        string UserToken { get; set; }
        IExternalPartySessionTokenParameters ExternalPartySessionTokenParameters { get; set; }
    }
}
