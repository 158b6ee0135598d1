/*
 * Entity row holding one user's membership within an application, keyed by ApplicationId and
 * UserId. It stores password fields with format and salt, email, question and answer, approval and
 * lockout flags, and counters with window start times for failed password and answer attempts.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class Memberships
    {
        public Guid ApplicationId { get; set; }
        public Guid UserId { get; set; }
        public string Password { get; set; }
        public int PasswordFormat { get; set; }
        public string PasswordSalt { get; set; }
        public string Email { get; set; }
        public string PasswordQuestion { get; set; }
        public string PasswordAnswer { get; set; }
        public bool IsApproved { get; set; }
        public bool IsLockedOut { get; set; }
        /// <summary>
        /// All date fields here are non-nullable, so a record that has never logged in or been
        /// locked out still holds a DateTime value rather than null.
        /// </summary>
        public DateTime CreateDate { get; set; }
        public DateTime LastLoginDate { get; set; }
        public DateTime LastPasswordChangedDate { get; set; }
        public DateTime LastLockoutDate { get; set; }
        public int FailedPasswordAttemptCount { get; set; }
        public DateTime FailedPasswordAttemptWindowStart { get; set; }
        public int FailedPasswordAnswerAttemptCount { get; set; }
        public DateTime FailedPasswordAnswerAttemptWindowsStart { get; set; }
        public string Comment { get; set; }

        public virtual Applications Application { get; set; }
    }
}
