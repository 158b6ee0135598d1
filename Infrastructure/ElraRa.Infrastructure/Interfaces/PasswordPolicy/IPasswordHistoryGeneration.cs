/*
 * One stored password entry for a user name, with its update time.
 */
using System;

namespace ElraRa.Infrastructure.Interfaces.PasswordPolicy
{
    public interface IPasswordHistoryGeneration
    {
        string UserName { get; set; }
        string Password { get; set; }
        DateTime UpdateTime { get; set; }
    }
}
