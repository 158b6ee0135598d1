/*
 * Two values, Start (0) and End (1); LogData stores a method phase as a string, not as this enum.
 */
namespace ElraRa.Infrastructure.Logging
{
    public enum MethodPhase
    {
        Start,
        End
    }
}
