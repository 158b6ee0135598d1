/*
 * Checks activity-process jobs that are still in progress and logs an error listing those that
 * have run longer than a configured number of minutes. ExecuteJob first gets the threshold from
 * GetLongRunningInterval. That method falls back to the 180-minute default when the system
 * parameter cannot be read or its lookup throws. ExecuteJob then asks the panels data manager for
 * in-progress tasks and filters them by that threshold. The only output is a log entry; the method
 * returns true whenever the check completes, whether or not slow tasks were found, and false only
 * when an exception is caught.
 */
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.Maintenance;
using ElraRa.Infrastructure.Logging;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using System;
using ElraRa.Infrastructure.SystemParameters;
using System.Linq;
using System.Text;
using BL.Maintenance.Timer.Jobs.Base;

namespace BL.Maintenance.Timer.Jobs.Maintenance
{
    public class ActivityProcessMaintenanceTimerJob : TimerJobBase<IActivityProcessMaintenanceTimerJobParameters>
    {
        /// <summary>
        /// Returned by GetJobIdentifier as this job's identifier.
        /// </summary>
        private const string JobIdentifier = "ActivityProcessMaintenanceJob";
        private const int LongRunningIntervalMinutesDefault = 180; // 3 hours
        private readonly IPanelsDataManagerAdl _panelsDataManager;
        private readonly ISystemParametersManager _systemParametersManager;


        public ActivityProcessMaintenanceTimerJob(ITimerJobsHandler timerEngineHandler, IServiceBrokerCache serviceBrokerCache, IPanelsDataManagerAdl panelsDataManager, ISystemParametersManager systemParametersManager, IServerMessagePayloadFactory serverMessagePayloadFactory, IServerMessageBuilder serverMessageBuilder) : base(timerEngineHandler, serviceBrokerCache, serverMessagePayloadFactory, serverMessageBuilder)
        {
            _panelsDataManager = panelsDataManager;
            _systemParametersManager = systemParametersManager;
        }

        protected override bool ExecuteJob()
        {
            try
            {
                int longRunningInterval = GetLongRunningInterval();
                var tasksInProgress = _panelsDataManager.GetActivityProcessJobsInProgress();
                // The threshold is in minutes, the same unit as the system parameter and the
                // default.
                var tasksLongerThanX = tasksInProgress.GetTasksRunningLongerThan(longRunningInterval);
                if (tasksLongerThanX.Any())
                {
                    var message = new StringBuilder();
                    message.AppendLine($"Found {tasksLongerThanX.Count} tasks running longer than {longRunningInterval} minutes");
                    // The database server's UTC time is logged next to the task list so that
                    // readers compare task times against the database clock and not the local
                    // machine's clock.
                    message.AppendLine($"Current DB time UTC: {tasksInProgress.DbServerUtc}");
                    message.AppendLine("Tasks:");
                    message.AppendLine(tasksLongerThanX.ToDetailedString());
                    // Logged at error level although nothing threw; the method still returns true
                    // afterwards.
                    Logger.ErrorWithoutException(nameof(ActivityProcessMaintenanceTimerJob) + "-" + nameof(ExecuteJob), message.ToString());
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(this, e, $"Failed caching data");
                return false;
            }
        }

        private int GetLongRunningInterval()
        {
            try
            {
                var key = new SystemParameterKey("IntervalMinutes", "ActivityProcessMaintenance");
                // When Get reports failure, the out value is replaced by the default; a stored
                // value of zero or less is returned unchanged.
                if (!_systemParametersManager.Get(key, out int timeout))
                {
                    timeout = LongRunningIntervalMinutesDefault;
                    Logger.Warn($"Failed loading value from system parameters by key: {key}");
                }
                return timeout;
            }
            catch (Exception e)
            {
                // A throwing lookup is logged and also yields the default, so ExecuteJob always
                // gets a threshold from this method.
                Logger.Error(this, e, $"Failed loading value from system parameters");
                return LongRunningIntervalMinutesDefault;
            }
        }

        /// <summary>
        /// No enabled check here, unlike MaintenanceTimerJob; this override returns true on every
        /// call.
        /// </summary>
        protected override bool ShouldRun()
        {
            return true;
        }

        protected override string GetJobIdentifier()
        {
            return JobIdentifier;
        }
    }
}
