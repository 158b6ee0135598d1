/*
 * Two database clock readings, server time and UTC, returned together by GetDbTimeAndDbUtcTime.
 */
using System;

namespace ElraRa.Infrastructure.Interfaces.Helpers
{
    public class DateTimeProviderDataAccessDto
    {
        public DateTime ServerTime { get; set; }
        public DateTime ServerUtcTime { get; set; }
    }
}
