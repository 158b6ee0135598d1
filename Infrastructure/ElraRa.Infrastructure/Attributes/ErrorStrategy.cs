/*
 * Three ways to treat an error: ignore, report then ignore, or rethrow.
 */
namespace ElraRa.Infrastructure.Attributes
{
    public enum ErrorStrategy
    {
        Ignore,
        ReportAndIgnore,
        RethrowException
    }
}
