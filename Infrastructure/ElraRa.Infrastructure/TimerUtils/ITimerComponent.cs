using System.Timers;

namespace ElraRa.Infrastructure.TimerUtils
{
    public interface ITimerComponent
    {
        event ElapsedEventHandler Elapsed;
        void Init(int interval, bool autoReset);
        void ClearAndDispose();
    }
}
