/*
 * Schedules a recurring job by keeping its next due time in UTC. Init takes that time from the
 * last Executed state in the parameters: if that run is at least one interval old the job is due
 * now, otherwise after the rest of the interval; with no record, one full interval from now.
 * IsExecuteTime compares the clock with that time, and OnExecuted pushes it one interval ahead.
 * OnExecuted reads the parameters stored by Init, so Init must run first. Every method swallows
 * exceptions.
 */
using System;
using ElraRa.Infrastructure.Interfaces.Timer;

namespace BL.Maintenance.Timer.Jobs.Base
{
    public class TimerEngineScheduler : ITimerEngineScheduler
    {
        private DateTime _nextExecuteTime;
        private TimerEngineTimerParameters _parameters;

        public void Init(TimerEngineTimerParameters parameters)
        {
            try
            {
                _parameters = parameters;

                var utc = GetTimestamp();
                var timerJobState = parameters.JobState.Get(TimerJobStateStatusType.Executed);
                if (timerJobState != null)
                {
                    // With an interval of 300 seconds and the last run 120 seconds ago, the job
                    // becomes due 180 seconds from now.
                    var timeDiff = utc.Subtract(timerJobState.TimeUtc);
                    if (timeDiff.TotalSeconds >= parameters.IntervalSeconds)
                        _nextExecuteTime = utc;
                    else
                        _nextExecuteTime = utc.AddSeconds(parameters.IntervalSeconds - timeDiff.TotalSeconds);

                    return;
                }

                _nextExecuteTime = utc.AddSeconds(parameters.IntervalSeconds);
            }
            catch
            {
            }
        }

        public bool IsExecuteTime()
        {
            var retVal = false;
            try
            {
                // Before Init the due time is DateTime.MinValue, so this returns true.
                retVal = GetTimestamp() < _nextExecuteTime ? false : true;
            }
            catch
            {
            }

            return retVal;
        }

        public void OnExecuted()
        {
            try
            {
                var timestamp = GetTimestamp();
                _nextExecuteTime = timestamp.AddSeconds(_parameters.IntervalSeconds);
            }
            catch
            {
            }
        }

        public DateTime GetTimestamp()
        {
            DateTime retVal;
            try
            {
                retVal = DateTime.UtcNow;
            }
            catch
            {
                retVal = default(DateTime);
            }

            return retVal;
        }
    }
}
