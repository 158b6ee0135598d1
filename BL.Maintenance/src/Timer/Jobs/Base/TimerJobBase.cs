using System;
using System.Linq;
using Newtonsoft.Json;
using PostSharp.Patterns.Diagnostics;
using ServiceBroker.Delivery.Common.Dto.Payloads.Timer;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ElraRa.Infrastructure.Attributes;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.Infrastructure.Ioc;

namespace BL.Maintenance.Timer.Jobs.Base
{
    public abstract class TimerJobBase<TParametersType> : ITimerJob, IDisposable where TParametersType : class, ITimerJobParameters
    {
        #region Members
        protected static readonly Logger Logger = new Logger(typeof(TimerJobBase<TParametersType>), ElraRaLogicalUnit.Maintenance);
        private TParametersType _parameters;
        #endregion

        #region Properties
        protected ITimerJobsHandler TimerEngineHandler
        {
            [ReportExceptionsAspect(ErrorStrategy = ErrorStrategy.RethrowException)]
            get;
            [ReportExceptionsAspect(ErrorStrategy = ErrorStrategy.RethrowException)]
            private set;
        }

        protected IServiceBrokerCache ServiceBrokerCache { get; private set; }

        private readonly ITimerEngineScheduler _scheduler;

        /// <summary>
        /// Used to build the server message.
        /// </summary>
        private readonly IServerMessagePayloadFactory _serverMessagePayloadFactory;

        /// <summary>
        /// Used to build the server message.
        /// </summary>
        private readonly IServerMessageBuilder _serverMessageBuilder;

        /// <summary>
        /// Signals if the the job is running 
        /// </summary>
        [ReportExceptionsAspect(ErrorStrategy = ErrorStrategy.RethrowException)]
        private bool IsRunning { get; set; }

        /// <summary>
        /// The roll back action.
        /// This Action is set when we calculation and such.
        /// This Action is executed if the execute failed and we need to roll back the calculation we've started.
        /// This way the only place that touching the actual production data is the ExecuteJob.
        /// </summary>
        private Action _rollBackAction;
        #endregion

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="timerEngineHandler">Used to load the job parameters.</param>
        /// <param name="serviceBrokerCache">ServiceBrokerCache is used to retrive a publisher proxy</param>
        /// <param name="serverMessagePayloadFactory">Used to build the server message.</param>
        /// <param name="serverMessageBuilder">Used to build the server message.</param>
        protected TimerJobBase(ITimerJobsHandler timerEngineHandler,
            IServiceBrokerCache serviceBrokerCache,
            IServerMessagePayloadFactory serverMessagePayloadFactory,
            IServerMessageBuilder serverMessageBuilder)
        {
            TimerEngineHandler = timerEngineHandler;
            ServiceBrokerCache = serviceBrokerCache;
            _serverMessagePayloadFactory = serverMessagePayloadFactory;
            _serverMessageBuilder = serverMessageBuilder;

            _scheduler = IocManager.Instance.Resolve<ITimerEngineScheduler>();
        }

        /// <summary>
        /// Init method.
        /// </summary>
        /// <param name="jobName">The job name.</param>
        [ReportExceptionsAspect(ErrorStrategy = ErrorStrategy.RethrowException)]
        public void Init(string jobName)
        {
            JobName = jobName;
        }

        /// <summary>
        /// Start method.
        /// </summary>
        [ReportExceptionsAspect(ErrorStrategy = ErrorStrategy.RethrowException)]
        public void Start()
        {
            // The first access to Parameters loads and caches them here, so Start fails if the
            // parameters cannot be loaded, and the RethrowException aspect passes that failure to
            // the caller.
            _scheduler.Init(new TimerEngineTimerParameters { IntervalSeconds = Parameters.IntervalUnits.ToSeconds(Parameters.Interval), JobState = Parameters.JosState });
            ReportJobStatus(TimerJobStateStatusType.Start);
        }

        /// <summary>
        /// Should execute be Scheduler.
        /// </summary>
        [ReportExceptionsAspect(ErrorStrategy = ErrorStrategy.Ignore)]
        public void ShouldExecuteByScheduler()
        {
            if (!_scheduler.IsExecuteTime())
            {
                return;
            }
            ReportJobStatus(TimerJobStateStatusType.ExecuteTime);

            // The scheduler is marked as executed before the publish is attempted, so a failed
            // publish is not retried until the next due time.
            _scheduler.OnExecuted();

            // This only asks the executor service to run the job; the job itself runs later, when
            // DoExecute is called.
            PublishToTimerJobExecutorService();
        }

        [ReportExceptionsAspect(ErrorStrategy = ErrorStrategy.Ignore)]
        public void DoExecute()
        {
            // The flag lets an overlapping call return at once instead of running the job twice;
            // it is a plain property, not a lock, so calls from two threads at the same moment can
            // both pass this check.
            if (!IsRunning)
            {
                try
                {
                    IsRunning = true;
                    if (!ShouldRun())
                        return;

                    // The rollback runs only when ExecuteJob returns false. If ExecuteJob throws,
                    // the finally block clears the action without invoking it, and the Ignore
                    // aspect handles the exception.
                    if (!ReportStatusAndExecuteJob())
                        _rollBackAction?.Invoke();
                }
                finally
                {
                    // The rollback action is cleared on every path, including when ShouldRun
                    // returns false, so an action set during one run never fires on a later run.
                    _rollBackAction = null;
                    IsRunning = false;
                }
            }
        }

        /// <summary>
        /// Publish to Server.
        /// </summary>
        [ReportExceptionsAspect(ErrorStrategy = ErrorStrategy.RethrowException)]
        private void PublishToTimerJobExecutorService()
        {
            try
            {
                var timerJobMessagePayload = _serverMessagePayloadFactory.Build<ITimerJobMessagePayload>();
                timerJobMessagePayload.JobIdentifier = JobName;
                var message = _serverMessageBuilder.Build(timerJobMessagePayload);

                using var publisher = ServiceBrokerCache.GetPublisherProxy("TimerServiceExecutor");
                var res = publisher.Publish(message);
                // if server response is not success - log it.
                if (res.Result.Any(o => !o.IsSuccessResponse()))
                {
                    Logger.Info($"Message publish for TimerJob message failed.");
                    return;
                }
                ReportJobStatus(TimerJobStateStatusType.SendMessageToTimerJobExecutor);
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed here, so the RethrowException aspect on this
                // method never sees them and ShouldExecuteByScheduler continues normally.
                Logger.Error(e, $"{nameof(PublishToTimerJobExecutorService)}", JobName);
            }
        }

        /// <summary>
        /// Report the job status.
        /// </summary>
        /// <param name="statusType">Status type.</param>
        [ReportExceptionsAspect(ErrorStrategy = ErrorStrategy.ReportAndIgnore)]
        public void ReportJobStatus(TimerJobStateStatusType statusType)
        {
            var timerJobStatus = ElraRa.Infrastructure.Infrastructure.Ioc.IocManager.Instance.Resolve<ITimerJobStateItemWithId>();
            timerJobStatus.StatusType = statusType;
            // The status carries the scheduler's timestamp rather than the current clock, so all
            // stages of one scheduled run share the same time value.
            timerJobStatus.TimeUtc = GetTimestamp();
            // GetJobIdentifier is abstract and is called here, so a derived class must be able to
            // answer it whenever any status is reported, including from Dispose.
            timerJobStatus.JobIdentifier = GetJobIdentifier();
            JobsStatusBulkCollection.Instance.Add(timerJobStatus);
        }

        /// <summary>
        /// Calculate the current job timestamp run.
        /// </summary>
        [ReportExceptionsAspect(ErrorStrategy = ErrorStrategy.RethrowException)]
        private DateTime GetTimestamp()
        {
            var executeTimeDateTimeUtc = _scheduler.GetTimestamp();
            return executeTimeDateTimeUtc;
        }

        /// <summary>
        /// Execute the job, and report the success or failure.
        /// </summary>
        [ReportExceptionsAspect(ErrorStrategy = ErrorStrategy.RethrowException)]
        private bool ReportStatusAndExecuteJob()
        {
            ReportJobStatus(TimerJobStateStatusType.StartExecuteTime);

            // A false return means the run failed and makes DoExecute invoke the registered
            // rollback action.
            var executed = ExecuteJob();
            // After a restart the scheduler counts from the last Executed run.
            if (executed)
                ReportJobStatus(TimerJobStateStatusType.Executed);
            return executed;
        }

        [ReportExceptionsAspect(ErrorStrategy = ErrorStrategy.RethrowException)]
        protected void SetExecuteRollBackAction(Action rollBackAction)
        {
            _rollBackAction = rollBackAction;
        }

        /// <summary>
        /// Dispose all resources.
        /// </summary>
        [ReportExceptionsAspect(ErrorStrategy = ErrorStrategy.Ignore)]
        public void Dispose()
        {
            try
            {
                // Shutdown is reported before the collection is stopped so that this last status
                // is still added to it.
                ReportJobStatus(TimerJobStateStatusType.Shutdown);
                // OnStop is called on the shared static collection, so disposing any one job
                // affects status collection for every job that uses it.
                JobsStatusBulkCollection.Instance.OnStop();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// The specific job execution.
        /// </summary>
        protected abstract bool ExecuteJob();

        /// <summary>
        /// Should run indication.
        /// </summary>
        /// <returns>True/False</returns>
        protected abstract bool ShouldRun();

        /// <summary>
        /// The job Identifier. 
        /// </summary>
        /// <returns>The job identidifier.</returns>
        protected abstract string GetJobIdentifier();

        public string JobName
        {
            [ReportExceptionsAspect(ErrorStrategy = ErrorStrategy.RethrowException)]
            get;
            [ReportExceptionsAspect(ErrorStrategy = ErrorStrategy.RethrowException)]
            private set;
        }

        /// <summary>
        /// The job parameters.
        /// The instance is being cache, so every call is better performance but require to restart the TimerEngine service after every change in the job parameters.
        /// </summary>
        protected TParametersType Parameters
        {
            [ReportExceptionsAspect(ErrorStrategy = ErrorStrategy.RethrowException)]
            get => _parameters ??= TimerEngineHandler.LoadParameters<TParametersType>(GetJobIdentifier());
        }
    }
}
