/*
 * Plain settable reset token with its user; IssueTime defaults to DateTime.MinValue, and the token
 * and user default to null.
 */
using System;

namespace ElraRa.Infrastructure.Interfaces.Users
{
    public class UserResetPasswordTokenWithUser : IUserResetPasswordTokenWithUser
    {
        public string Token { get; set; }
        public DateTime IssueTime { get; set; }
        public IBaseAdlUser User { get; set; }
    }
}
