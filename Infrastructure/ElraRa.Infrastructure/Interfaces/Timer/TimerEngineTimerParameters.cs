/*
 * What a scheduler is initialized with: the interval already converted to seconds and the job's
 * state history.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public class TimerEngineTimerParameters
    {
        public int IntervalSeconds { get; set; }

        public ITimerJobState JobState { get; set; }
    }
}
