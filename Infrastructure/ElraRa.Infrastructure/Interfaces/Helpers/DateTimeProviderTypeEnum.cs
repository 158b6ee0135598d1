/*
 * Selects the clock that DateTimeService.Get reads: Local gives machine local time; DbDateTime,
 * DbServer, SqlServerUtcNow and EntityFramework give database UTC time; any other member, Default
 * included, gives UTC now.
 */
namespace ElraRa.Infrastructure.Interfaces.Helpers
{
    public enum DateTimeProviderTypeEnum
    {
        Default,
        Auto,
        Cloud,
        CPUTC,
        CurrentDateTime,
        DbDateTime,
        DbServer,
        EntityFramework,
        Local,
        NowUTC,
        Panel,
        SqlServerUtcNow,
        UTC,
        Utc,
        UtcNow
    }
}
