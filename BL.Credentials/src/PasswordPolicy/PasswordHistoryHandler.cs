/*
 * Checks a user's new password against their stored password history, and reports or enforces
 * password expiry. Each public method loads the user's history through the configuration-policies
 * data access. The expiry paths go through one private helper that removes the user's API tokens
 * when the history reports expiry. CheckPasswordExpiration returns the expiry data either way,
 * while ValidatePasswordExpiration looks up the user by id and throws instead.
 */
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Policies;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;

namespace BL.Credentials.PasswordPolicy
{
    public class PasswordHistoryHandler : IPasswordHistoryHandler
    {
        private readonly IConfigurationPoliciesDataAccess _configurationPoliciesDataAccess;
        private readonly IADLUserDataAccess _adlUserDataAccess;

        public PasswordHistoryHandler(IConfigurationPoliciesDataAccess configurationPoliciesDataAccess, IADLUserDataAccess adlUserDataAccess)
        {
            _configurationPoliciesDataAccess = configurationPoliciesDataAccess;
            _adlUserDataAccess = adlUserDataAccess;
        }

        [Log]
        public bool Validate(IBaseAdlUser user, string newPassword)
        {
            // Only the Allowed response code counts as valid; any other code yields false.
            return _configurationPoliciesDataAccess.GetPasswordHistory(user).Validate(newPassword) == PasswordHistoryValidationResponseCodes.Allowed;
        }

        [Log]
        public IPasswordPolicyExpirationDataForUser GetPasswordExpirationForUser(IBaseAdlUser user)
        {
            // Unlike CheckPasswordExpiration, this path never removes tokens for an expired
            // password.
            return _configurationPoliciesDataAccess.GetPasswordHistory(user).GetPasswordExpirationForUser();
        }

        [Log]
        public IPasswordPolicyExpirationDataForUser CheckPasswordExpiration(IBaseAdlUser user)
        {
            IPasswordHistory history = _configurationPoliciesDataAccess.GetPasswordHistory(user);
            // Passing false means an expired password still loses its tokens, but the data is
            // returned rather than thrown.
            return ValidatePasswordExpirationForUser(history, false);
        }

        [Log]
        public void ValidatePasswordExpiration(int userId)
        {
            IBaseAdlUser user = _adlUserDataAccess.GetUser(userId);
            IPasswordHistory history = _configurationPoliciesDataAccess.GetPasswordHistory(user);
            // The result is discarded; the call matters only for the token removal and the
            // exception on expiry.
            ValidatePasswordExpirationForUser(history, true);
        }

        [Log]
        private IPasswordPolicyExpirationDataForUser ValidatePasswordExpirationForUser(IPasswordHistory passwordHistory, bool throwException)
        {
            var expirationData = passwordHistory.GetPasswordExpirationForUser();
            if (expirationData.IsExpired())
            {
                // Remove Access to Api
                _adlUserDataAccess.RemoveTokensForUser(passwordHistory.User.UserId, null);

                // Tokens are already removed at this point, so access is cut even when the
                // exception propagates.
                if (throwException)
                {
                    // Throw exception with custom message for client to open password update form.
                    throw new AuthorizationException("Password Expired")
                    {
                        Response = ResponseCode.PasswordNeedsToBeUpdated
                    };
                }
            }

            // Returned whether expired or not, so callers must check IsExpired themselves.
            return expirationData;
        }
    }
}
