/*
 * One status entry: which TimerJobStateStatusType occurred and its UTC time.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public interface ITimerJobStateItem
    {
        TimerJobStateStatusType StatusType { get; set; }

        DateTime TimeUtc { get; set; }
    }
}
