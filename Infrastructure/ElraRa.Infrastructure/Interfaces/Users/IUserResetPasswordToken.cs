/*
 * Password reset token contract: the token text and when it was issued.
 */
using System;

namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IUserResetPasswordToken
    {
        string Token { get; set; }
        DateTime IssueTime { get; set; }
    }
}
