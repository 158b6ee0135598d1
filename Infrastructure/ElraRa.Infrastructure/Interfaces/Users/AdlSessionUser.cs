/*
 * Session data for a signed-in user: ids, role, issue time, user token and external-party token
 * parameters. Unlike the user classes, whose Role is fixed by type, Role here has a setter, so it
 * holds whatever the session was given.
 */
using System;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;

namespace ElraRa.Infrastructure.Interfaces.Users
{
    public class AdlSessionUser : IAdlSessionUser
    {
        public int UserId { get; set; }
        public int VendorId { get; set; }
        public AdlUserRolesEnum Role { get; set; }
        public DateTime IssueTime { get; set; }
        public string UserToken { get; set; }
        public IExternalPartySessionTokenParameters ExternalPartySessionTokenParameters { get; set; }
    }
}
