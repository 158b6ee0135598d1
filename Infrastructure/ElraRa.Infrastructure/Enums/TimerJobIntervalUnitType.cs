namespace ElraRa.Infrastructure.Enums
{
    /// <summary>
    /// The unit of a timer job's configured Interval.
    /// </summary>
    public enum TimerJobIntervalUnitType
    {
        Seconds,
        Minutes,
        Hours,
        Days
    }
}
