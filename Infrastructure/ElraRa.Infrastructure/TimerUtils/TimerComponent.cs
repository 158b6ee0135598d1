/*
 * Wraps one Timer created with the instance; Elapsed subscriptions go straight to that timer, so
 * handlers can be added before Init.
 */
using System.Timers;
using Timer = System.Timers.Timer;

namespace ElraRa.Infrastructure.TimerUtils
{
    /// <summary>
    /// A System.Timers.Timer that starts on Init.
    /// </summary>
    public class TimerComponent : ITimerComponent
    {
        private readonly Timer _timer = new Timer();

        public event ElapsedEventHandler Elapsed
        {
            add => _timer.Elapsed += value;
            remove => _timer.Elapsed -= value;
        }

        /// <summary>
        /// The interval is in milliseconds and must be positive, or the Timer throws; with
        /// autoReset false, Elapsed fires once.
        /// </summary>
        public void Init(double interval, bool autoReset = true)
        {
            _timer.Interval = interval;
            _timer.AutoReset = autoReset;
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        /// <summary>
        /// After this the timer can't be started again; use Stop to pause and Init to restart.
        /// </summary>
        public void ClearAndDispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
