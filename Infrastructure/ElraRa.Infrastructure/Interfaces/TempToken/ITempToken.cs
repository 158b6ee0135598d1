/*
 * Contract for a short-lived token: its text and the DateTime it was issued.
 */
using System;

namespace ElraRa.Infrastructure.Interfaces.TempToken
{
    public interface ITempToken
    {
        string Token { get; set; }
        DateTime IssueTime { get; set; }
    }
}
