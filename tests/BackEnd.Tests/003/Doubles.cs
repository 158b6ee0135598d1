using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Timers;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.Analyzer;
using ElraRa.Infrastructure.TimerUtils;

namespace BackEnd.Tests.Maintenance
{
    /// <summary>
    /// A timer that fires when the test says so.
    /// </summary>
    public class ManualTimer : ITimerComponent
    {
        public event ElapsedEventHandler Elapsed;
        public List<(double Interval, bool AutoReset)> Inits { get; } = new();
        public void Init(double interval, bool autoReset = true) => Inits.Add((interval, autoReset));
        public void Stop() => Inits.Add((0, false));
        public void ClearAndDispose() => Elapsed = null;
        public void Tick() => Elapsed?.Invoke(this, null);
    }

    /// <summary>
    /// The timer-job rows of the configuration database (parameters by job identifier or name, the last executed time) and
    /// the job states saved. One for the whole run: the job status queue keeps the first data access it resolves.
    /// </summary>
    public class TimerJobRows : ITimerJobDataAccess
    {
        private static readonly TimerJobRows Instance = new();
        private readonly List<ITimerJobBaseInfo> _jobs = new();
        private readonly Dictionary<string, Dictionary<string, string>> _parameters = new();
        private readonly Dictionary<string, DateTime> _lastExecuted = new();

        public ConcurrentQueue<ITimerJobStateItemWithId> Saved { get; } = new();

        /// <summary>
        /// Before any test runs, the job status queue takes this double as its data access, whichever test first runs a job.
        /// </summary>
        [ModuleInitializer]
        internal static void PinJobStatusQueue()
        {
            Use();
            RuntimeHelpers.RunClassConstructor(typeof(BL.Maintenance.Timer.Jobs.Base.JobsStatusBulkCollection).TypeHandle);
        }

        public static TimerJobRows Use()
        {
            Instance._jobs.Clear();
            Instance._parameters.Clear();
            Instance._lastExecuted.Clear();
            Instance.Saved.Clear();
            return Fake<ITimerJobDataAccess>.Register(Instance) as TimerJobRows;
        }

        /// <summary>
        /// An enabled job, last executed the given time ago.
        /// </summary>
        public void Add(string classIdentifier, string identifier, string name, int interval, string intervalUnit, TimeSpan executedAgo)
        {
            _jobs.Add(new BL.Maintenance.Timer.Jobs.Base.TimerJobBaseInfo { ClassIdentifier = classIdentifier, Name = name });
            _parameters[identifier] = new() { ["Name"] = name, ["Interval"] = interval.ToString(), ["IntervalUnit"] = intervalUnit };
            _parameters[name] = new() { ["IsEnabled"] = "1" };
            _lastExecuted[identifier] = DateTime.UtcNow - executedAgo;
        }

        public List<ITimerJobBaseInfo> GetJobsToRun() => _jobs.ToList();

        public Task SaveJobStateBulk(List<ITimerJobStateItemWithId> items)
        {
            items.ForEach(Saved.Enqueue);
            return Task.CompletedTask;
        }

        public TParametersType LoadParameters<TParametersType>(string jobIdentifier) where TParametersType : ITimerJobParameters
        {
            var parameters = IocManager.Instance.Resolve<ITimerJobParameters>(typeof(TParametersType).Name);
            parameters.Init(_parameters[jobIdentifier]);
            var executed = IocManager.Instance.Resolve<ITimerJobStateItem>();
            executed.StatusType = TimerJobStateStatusType.Executed;
            executed.TimeUtc = _lastExecuted[jobIdentifier];
            parameters.JosState.Add(executed);
            return (TParametersType)parameters;
        }

        public TParametersType LoadDynamicParameter<TParametersType>(string jobIdentifier) where TParametersType : ITimerJobDynamicParameters
        {
            var parameters = IocManager.Instance.Resolve<ITimerJobDynamicParameters>(typeof(TParametersType).Name);
            parameters.Init(_parameters[jobIdentifier]);
            return (TParametersType)parameters;
        }

        public AnalyzerProcessInfo GetAnalyzerProcessInfo(int processId) => null;

        public bool HasStatus(string jobId, TimerJobStateStatusType status, DateTime minDate, DateTime maxDate) =>
            Saved.Any(o => o.JobIdentifier == jobId && o.StatusType == status && o.TimeUtc >= minDate && o.TimeUtc <= maxDate);

        public List<IActivityProcessPanelListBulkGroup> AnalyzerJobTryExecute(int processId, string dependentProcesses, int bulkSize) => new();
    }
}
