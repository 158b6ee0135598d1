/*
 * Scheduler contract: Init with a TimerEngineTimerParameters, then ask IsExecuteTime, report
 * OnExecuted after a run, and read a timestamp through GetTimestamp.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public interface ITimerEngineScheduler
    {
        void Init(TimerEngineTimerParameters parameters);

        bool IsExecuteTime();

        void OnExecuted();

        DateTime GetTimestamp();
    }
}
