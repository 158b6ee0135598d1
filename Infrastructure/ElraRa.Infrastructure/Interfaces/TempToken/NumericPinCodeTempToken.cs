/*
 * Plain settable token; Token starts null and IssueTime at DateTime.MinValue until assigned.
 */
using System;

namespace ElraRa.Infrastructure.Interfaces.TempToken
{
    public class NumericPinCodeTempToken : INumericPinCodeTempToken
    {
        public string Token { get; set; }
        public DateTime IssueTime { get; set; }
    }
}
