/*
 * Loads the active jobs from the jobs handler into a dictionary keyed by string and starts each
 * one. It then hooks a 10-second timer whose ticks ask every job whether its scheduled time has
 * come. Start and tick calls run across jobs in parallel. A failure in one job is logged with that
 * job's key, and the other jobs still run. Dispose unhooks and disposes the timer, disposes each
 * job and empties the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.TimerUtils;

namespace BL.Maintenance.Timer
{
    public class TimerEngine : ITimerEngine, IDisposable
    {
        private readonly ElraRa.Infrastructure.TimerUtils.ITimerComponent _timer;

        private readonly ElraRa.Infrastructure.Logging.Logger _logger = new Logger(typeof(TimerEngine), ElraRaLogicalUnit.Infrastructure);

        private readonly ITimerJobsHandler _timerJobsHandler;

        private Dictionary<string, ITimerJob> _jobs = new Dictionary<string, ITimerJob>();

        public TimerEngine(
            ITimerJobsHandler timerJobsHandler,
            ElraRa.Infrastructure.TimerUtils.ITimerComponent timer)
        {
            _timerJobsHandler = timerJobsHandler;
            _timer = timer;
        }

        /// <summary>
        /// Jobs are loaded and started before the timer is hooked, so every tick works on the
        /// dictionary that was just loaded.
        /// </summary>
        public void ActivateTimerJobs()
        {
            GetAllJobsData();
            StartAllJobs();
            InitTimer();
        }

        private void InitTimer()
        {
            _timer.Elapsed += TimerElapsed;
            // 10 * 1000 milliseconds gives a tick every 10 seconds.
            _timer.Init(10 * 1000, true); //Every 10 seconds
        }

        private void GetAllJobsData()
        {
            // Replaces the whole dictionary rather than merging into the current one.
            _jobs = _timerJobsHandler.GetAllActiveJobsData();
        }

        private void StartAllJobs()
        {
            // Each job is started on its own iteration, so one job's exception is caught and
            // logged without stopping the rest.
            System.Threading.Tasks.Parallel.ForEach(_jobs, job =>
            {
                try
                {
                    job.Value.Start();
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, nameof(ActivateTimerJobs), job, job.Key);
                }
            });
        }

        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // A tick does not wait for slow jobs one after another, because the jobs are checked
            // in parallel.
            System.Threading.Tasks.Parallel.ForEach(_jobs, job =>
            {
                try
                {
                    ///check if the job time already passed
                    job.Value.ShouldExecuteByScheduler();
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, nameof(TimerElapsed), job, job.Key);
                }
            });
        }

        public void Dispose()
        {
            _timer.Elapsed -= TimerElapsed;
            _timer.ClearAndDispose();
            // Each job is disposed through a cast to IDisposable before the dictionary is cleared.
            foreach (var job in _jobs)
            {
                ((IDisposable)job.Value).Dispose();
            }
            _jobs.Clear();
        }
    }
}
