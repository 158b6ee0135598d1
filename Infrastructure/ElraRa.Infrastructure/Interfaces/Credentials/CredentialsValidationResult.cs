/*
 * Holds the outcome of a credentials check. It carries a Response code and a separate
 * OriginalResponse code, the user's id, name and token, password policy data and expiry state, the
 * panel, the role, a comfort-video flag and a PIN code.
 */
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;

namespace ElraRa.Infrastructure.Interfaces.Credentials
{
    public class CredentialsValidationResult
    {
        public ResponseCode Response { get; set; }
        public ResponseCode OriginalResponse { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Token { get; set; }
        public IPasswordPolicyExpirationDataForUser PasswordPolicyExpirationDataForUser { get; set; }
        public IPasswordPolicy PasswordPolicy { get; set; }
        public UserPasswordExpiredStateEnum PasswordExpiredState { get; set; }
        /// <summary>The panel the user signed in for; never null, empty when no panel was validated.</summary>
        public ElraRa.Infrastructure.Panels.Panel Panel { get; set; } = new ElraRa.Infrastructure.Panels.Panel();
        /// <summary>
        /// The role is a plain int, not an enum.
        /// </summary>
        public int Role { get; set; }
        public bool CanViewComfortVideo { get; set; }
        /// <summary>
        /// The PIN is a string, so leading zeros are kept.
        /// </summary>
        public string PinCode { get; set; }
    }
}
