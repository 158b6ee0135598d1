/*
 * Reads the database clock; DateTimeService.Get calls GetDbUtcTime for its four database time
 * kinds.
 */
using System;

namespace ElraRa.Infrastructure.Interfaces.Helpers
{
    public interface IDateTimeProviderDataAccess
    {
        DateTime GetDbUtcTime();
        DateTime GetDbTime();
        DateTimeProviderDataAccessDto GetDbTimeAndDbUtcTime();
    }
}
