/*
 * Runs timer jobs on request by identifier, looking each one up in a cache of active jobs that the
 * handler builds on first access. The first read of JobsDataCache asks the handler for all active
 * jobs under a lock and keeps the result. Later reads return that same dictionary. ExecuteJob
 * marks the found job as executing before running it.
 */
using System;
using System.Collections.Generic;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace BL.Maintenance.Timer
{
    public class TimerJobsExecutorEngine : ITimerJobsExecutorEngine
    {
        /// <summary>
        /// Being static, this lock serializes cache loading across every engine instance, not only
        /// within one.
        /// </summary>
        private static readonly object _locker = new object();

        private readonly ITimerJobsHandler _timerJobsHandler;

        /// <summary>
        /// Stays null until JobsDataCache is first read; after that it is never reloaded, so jobs
        /// activated later are not seen by this instance.
        /// </summary>
        private Dictionary<string, ITimerJob> _jobs;

        public Dictionary<string, ITimerJob> JobsDataCache
        {
            get
            {
                lock (_locker)
                    return _jobs ?? (_jobs = _timerJobsHandler.GetAllActiveJobsData());
            }
        }

        private readonly Logger _logger = new Logger(typeof(TimerJobsExecutorEngine), ElraRaLogicalUnit.Timer);

        public TimerJobsExecutorEngine(ITimerJobsHandler timerJobsHandler)
        {
            _timerJobsHandler = timerJobsHandler;
        }

        public bool ExecuteJob(string messageJobIdentifier)
        {
            try
            {
                var jobToExecute = JobsDataCache.TryGetValue(messageJobIdentifier, out var cachedJob) ? cachedJob : null;
                if (jobToExecute != null)
                {
                    jobToExecute.ReportJobStatus(TimerJobStateStatusType.Executing);
                    jobToExecute.DoExecute();
                }
                else
                {
                    _logger.ErrorWithoutException(nameof(ExecuteJob), "Couldn't find definition for job identifier :" + messageJobIdentifier);
                }
                // An unknown identifier is only logged and still yields true; false comes only
                // when an exception escapes the lookup, status report or execution.
                return true;
            }
            catch (Exception e)
            {
                _logger.Error(e, nameof(ExecuteJob), messageJobIdentifier);
            }

            return false;
        }
    }
}
