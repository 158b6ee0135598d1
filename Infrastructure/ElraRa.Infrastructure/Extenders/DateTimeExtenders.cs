namespace ElraRa.Infrastructure.Extenders;

public static class DateTimeExtenders
{
    /// <summary>The same time with the milliseconds (and finer ticks) cut off.</summary>
    public static DateTime RemoveMilliseconds(this DateTime dateTime)
    {
        return dateTime.AddTicks(-(dateTime.Ticks % TimeSpan.TicksPerSecond));
    }
}
