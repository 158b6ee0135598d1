/*
 * An ordered list of password entries, with a lookup of the current one.
 */
using System.Collections.Generic;

namespace ElraRa.Infrastructure.Interfaces.PasswordPolicy
{
    public interface IPasswordHistoryGenerations : IList<IPasswordHistoryGeneration>
    {
        IPasswordHistoryGeneration GetCurrent();
    }
}
