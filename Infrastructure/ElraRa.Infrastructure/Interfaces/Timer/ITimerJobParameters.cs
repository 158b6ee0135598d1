/*
 * Common job parameters: an Interval count in IntervalUnits, plus the job's state; ToSeconds turns
 * the interval and unit into seconds.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public interface ITimerJobParameters : ITimerJobParametersInit
    {
        int Interval { get; }

        TimerJobIntervalUnitType IntervalUnits { get; }

        ITimerJobState JosState { get; }
    }
}
