/*
 * Checks a candidate password against a user's recent password generations and works out how many
 * days remain before the current password expires. The token handler is injected through the
 * constructor, while the generations collection is resolved from the IoC container. User and
 * PasswordPolicy are plain properties that callers set before calling any method, since every
 * method reads PasswordPolicy. Validate encrypts the candidate and looks for it among the newest
 * generations. GetPasswordExpirationForUser builds an expiration record from the policy and the
 * current generation, and ValidatePasswordExpirationForUser wraps it and returns null when that
 * record reports expiry.
 */
using System;
using System.Linq;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;
using ElraRa.Infrastructure.Interfaces.Security;
using ElraRa.Infrastructure.Interfaces.Users;

namespace BL.Credentials.PasswordPolicy
{
    public class PasswordHistory : IPasswordHistory
    {
        private readonly ISecurityTokenHandler _securityTokenHandler;
        private IBaseAdlUser _user;
        private IPasswordHistoryGenerations _passwordGenerations;
        private IPasswordPolicy _passwordPolicy;

        public PasswordHistory(
            ISecurityTokenHandler securityTokenHandler)
        {
            _securityTokenHandler = securityTokenHandler;
            // Resolved from the container rather than injected; the PasswordGenerations setter can
            // replace it afterwards.
            PasswordGenerations = IocManager.Instance.Resolve<IPasswordHistoryGenerations>();
        }

        public IBaseAdlUser User { get => _user; set => _user = value; }
        public IPasswordHistoryGenerations PasswordGenerations { get => _passwordGenerations; set => _passwordGenerations = value; }
        public IPasswordPolicy PasswordPolicy { get => _passwordPolicy; set => _passwordPolicy = value; }

        public PasswordHistoryValidationResponseCodes Validate(string newPassword)
        {
            // PasswordPolicy must also implement IPasswordHistoryPolicy, or the cast throws; with
            // history turned off any password is accepted.
            if (!((IPasswordHistoryPolicy) PasswordPolicy).IsHistoryActive)
            {
                return PasswordHistoryValidationResponseCodes.SUCCEED;
            }
                            
            // Only the newest NumOfGenerations entries by UpdateTime are checked, so with a value
            // of 3 a fourth-oldest password can be reused; zero or less takes nothing, and the
            // check then always succeeds.
            var passwordGenerations = PasswordGenerations
                .OrderByDescending(o => o.UpdateTime)
                .Take(((IPasswordHistoryPolicy) PasswordPolicy).NumOfGenerations);


            var passwordHashed = _securityTokenHandler.EncryptPassword(newPassword);

            // Matching is plain string equality on the encrypted form, so reuse is detected only
            // when EncryptPassword yields the same string that was stored.
            if (passwordGenerations.Any(o => o.Password == passwordHashed))
            {
                return PasswordHistoryValidationResponseCodes.FAILED_USED_OLD_PASSWORD;
            }

            return PasswordHistoryValidationResponseCodes.SUCCEED;
        }

        /// <summary>
        /// This function retrieves user password expiration notification state
        /// </summary>
        public IPasswordPolicyExpirationDataForUser GetPasswordExpirationForUser()
        {
            try
            {
                var passwordPolicy = PasswordPolicy;

                var passwordPolicyExprationDataForUser = IocManager.Instance.Resolve<IPasswordPolicyExpirationDataForUser>();
                passwordPolicyExprationDataForUser.PasswordExpirationDays = passwordPolicy.PasswordExpirationDays;
                passwordPolicyExprationDataForUser.AboutToExpireDays = passwordPolicy.AboutToExpireDays;

                var currentPasswordExpirationDays = 0;
                // Without a current generation, the remaining days stay 0.
                var currentUserPasswordGeneration = PasswordGenerations.GetCurrent();
                if (currentUserPasswordGeneration != null)
                {
                    var currentDateTime = DateTimeService.Get(DateTimeProviderTypeEnum.Local).Value;
                    var userPasswordUpdateTime = currentUserPasswordGeneration.UpdateTime;

                    // Subtracts from midnight of the update day, so the time of the change is
                    // ignored: with a 90-day policy and a change 10 days and some hours ago, Days
                    // is 10 and 80 days remain; after expiry the result goes negative.
                    var daysFromLastUserPasswordChange = currentDateTime.Subtract(userPasswordUpdateTime.Date);
                    currentPasswordExpirationDays = passwordPolicy.PasswordExpirationDays - daysFromLastUserPasswordChange.Days;
                }

                passwordPolicyExprationDataForUser.CurrentPasswordExpirationDays = currentPasswordExpirationDays;
                // A null User, or one that is not an INonResidentAdlUser, counts as NotExpired.
                passwordPolicyExprationDataForUser.PasswordExpiredStateByUser = (this.User as INonResidentAdlUser)?.PasswordExpiredState ?? UserPasswordExpiredStateEnum.NotExpired;

                return passwordPolicyExprationDataForUser;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public IPasswordPolicyExpirationDataForUser ValidatePasswordExpirationForUser()
        {
            try
            {
                var passwordPolicyExpirationData = GetPasswordExpirationForUser();
                // IsExpired decides on the built data; callers receive null instead of the data
                // once it reports expiry.
                if (passwordPolicyExpirationData.IsExpired())
                {
                    return null;
                }

                return passwordPolicyExpirationData;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
