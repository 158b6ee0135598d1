namespace ElraRa.Infrastructure.Interfaces.Timer
{
    /// <summary>
    /// A timer that runs one job's action; nothing resolves it.
    /// </summary>
    public interface ITimerEngineTimer
    {
        void Init(TimerEngineTimerParameters parameters, Action executeAction);
    }
}
