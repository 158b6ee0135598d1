/*
 * A startable timer: subscribe to Elapsed, start it with Init, then Stop it or dispose of it.
 */
using System.Timers;

namespace ElraRa.Infrastructure.TimerUtils
{
    public interface ITimerComponent
    {
        event ElapsedEventHandler Elapsed;
        void Init(double interval, bool autoReset = true);
        void Stop();
        void ClearAndDispose();
    }
}
