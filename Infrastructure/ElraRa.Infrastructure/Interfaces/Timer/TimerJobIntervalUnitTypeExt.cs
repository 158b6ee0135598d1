/*
 * Converts a job's interval count and unit into whole seconds.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public static class TimerJobIntervalUnitTypeExt
    {
        /// <summary>
        /// The interval, given in this unit, in seconds.
        /// </summary>
        public static int ToSeconds(this TimerJobIntervalUnitType unit, int interval)
        {
            // Each unit builds a TimeSpan, and its TotalSeconds is cast to int; any unit not
            // listed is treated as seconds. For example, Hours with 2 gives 7200, and Days with 1
            // gives 86400.
            return (int)(unit switch
            {
                TimerJobIntervalUnitType.Minutes => TimeSpan.FromMinutes(interval),
                TimerJobIntervalUnitType.Hours => TimeSpan.FromHours(interval),
                TimerJobIntervalUnitType.Days => TimeSpan.FromDays(interval),
                _ => TimeSpan.FromSeconds(interval)
            }).TotalSeconds;
        }
    }
}
