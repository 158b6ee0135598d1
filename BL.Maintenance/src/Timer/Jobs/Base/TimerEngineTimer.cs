/*
 * Runs a job action on a repeating timer, counting the first interval from the job's last Stopped
 * state. With no such state, or once a full interval has passed, Init attaches the regular
 * handler; otherwise a one-time handler waits out the remainder, runs the action, then switches to
 * the regular handler at the full interval.
 */
using System;
using System.Timers;
using ElraRa.Infrastructure.Interfaces.Timer;
using PostSharp.Patterns.Diagnostics;
using ElraRa.Infrastructure.TimerUtils;

namespace BL.Maintenance.Timer.Jobs.Base
{
    public class TimerEngineTimer : ITimerEngineTimer, IDisposable
    {
        private ITimerComponent _regularTimer;
        private TimerEngineTimerParameters _parameters;
        private Action _executeAction;

        public TimerEngineTimer(ITimerComponent timer)
        {
            _regularTimer = timer;
        }

        [Log(AttributeExclude = true)]
        public void Init(TimerEngineTimerParameters parameters, Action executeAction)
        {
            _parameters = parameters;
            _executeAction = executeAction;

            var withInitExcecution = false;

            double intervalMilliseconds = _parameters.IntervalSeconds * 1000;

            var jobState = parameters.JobState.Get(TimerJobStateStatusType.Stopped);

            if (jobState != null)
            {
                var nowUtc = DateTime.UtcNow;
                var span = nowUtc.Subtract(jobState.TimeUtc);

                if (span.TotalSeconds >= parameters.IntervalSeconds)
                {
                    // A full interval has passed since the stop, so the action runs at once,
                    // before the timer is armed.
                    ExecuteAction();
                }
                else
                {
                    withInitExcecution = true;

                    _regularTimer.Elapsed += TimerOnElapsedInitial;

                    // Waits only for the remainder: with a 60-second interval and a stop 45
                    // seconds ago, the first wait is 15000 ms.
                    intervalMilliseconds = (parameters.IntervalSeconds - span.TotalSeconds) * 1000;
                }
            }

            if (!withInitExcecution)
                _regularTimer.Elapsed += TimerOnElapsed;

            _regularTimer.Init(intervalMilliseconds, !withInitExcecution);
        }

        [Log(AttributeExclude = true)]
        private void ExecuteAction()
        {
            _executeAction?.Invoke();
        }

        [Log(AttributeExclude = true)]
        private void TimerOnElapsed(object sender, ElapsedEventArgs e)
        {
            ExecuteAction();
        }

        [Log(AttributeExclude = true)]
        private void TimerOnElapsedInitial(object sender, ElapsedEventArgs e)
        {
            // Stopped first so the short remainder interval cannot elapse again during the action.
            _regularTimer.Stop();

            ExecuteAction();

            _regularTimer.Elapsed -= TimerOnElapsedInitial;
            _regularTimer.Elapsed += TimerOnElapsed;

            _regularTimer.Init(_parameters.IntervalSeconds * 1000);
        }

        [Log(AttributeExclude = true)]
        public void Dispose()
        {
            // The null-conditional call and the cleared field make a second Dispose call do
            // nothing.
            _regularTimer?.ClearAndDispose();

            _regularTimer = null;
        }
    }
}
