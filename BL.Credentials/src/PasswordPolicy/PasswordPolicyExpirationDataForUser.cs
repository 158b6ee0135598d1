/*
 * Works out whether a user's password counts as expired. A stored state of TemporalPassword,
 * Expired or Locked takes precedence and is returned unchanged; otherwise, when a positive
 * PasswordExpirationDays turns expiry on, a remaining CurrentPasswordExpirationDays of zero or
 * less yields Expired.
 */
using Newtonsoft.Json;
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;
using ElraRa.Infrastructure.Interfaces.Users;

namespace BL.Credentials.PasswordPolicy
{
    public class PasswordPolicyExpirationDataForUser : IPasswordPolicyExpirationDataForUser
    {
        public PasswordPolicyExpirationDataForUser()
        {
            // Starting at None lets the day counters alone decide until a state is assigned.
            PasswordExpiredStateByUser = UserPasswordExpiredStateEnum.None;
        }
        /// <summary>
        /// Zero or negative disables day-based expiry entirely.
        /// </summary>
        public bool IsPasswordExpirationActive => PasswordExpirationDays > 0;
        public int PasswordExpirationDays { get; set; }
        public int AboutToExpireDays { get; set; }
        public int CurrentPasswordExpirationDays { get; set; }

        public UserPasswordExpiredStateEnum PasswordExpiredStateByUser { get; set; }

        public UserPasswordExpiredStateEnum GetPasswordExpiredState()
        {
            if (IsPasswordExpiredByState()) return PasswordExpiredStateByUser;

            if (IsExpired()) return UserPasswordExpiredStateEnum.Expired;

            return UserPasswordExpiredStateEnum.None;

        }
        public bool IsExpired()
        {
            if (IsPasswordExpiredByState()) return true; 

            if (!IsPasswordExpirationActive) return false;


            // With a 30-day policy, 0 days left is expired while 1 day left is not.
            return CurrentPasswordExpirationDays <= 0;

        }

        private bool IsPasswordExpiredByState()
        {
            switch(PasswordExpiredStateByUser)
            {
                case UserPasswordExpiredStateEnum.TemporalPassword:
                case UserPasswordExpiredStateEnum.Expired:
                case UserPasswordExpiredStateEnum.Locked:

                    return true;
                // None and any other state fall through to the day check.
                default: return false;

            }
        }
    }
}
