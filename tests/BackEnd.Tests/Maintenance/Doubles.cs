using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Timers;
using BackEndHost;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Maintenance;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.Analyzer;
using ElraRa.Infrastructure.TimerUtils;
using Microsoft.Extensions.Hosting;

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
    /// The Host started with its listeners off, the timer-job rows given, one timer ticked by the test for all its timers,
    /// and the maintenance database's calls (one per maintenance run) counted.
    /// </summary>
    public static class MaintenanceHost
    {
        public static async Task<IHost> StartAsync(TimerJobRows rows, ManualTimer timer, Action maintenanceRun)
        {
            Environment.SetEnvironmentVariable("TcpListenerConfiguration", "{}");
            Environment.SetEnvironmentVariable("HttpListenerConfiguration", "{}");
            var host = Program.CreateHost();
            Fake<ITimerJobDataAccess>.Register(rows);
            Fake<ITimerComponent>.Register(timer);
            Fake<IMaintenanceManager>.Use((name, args) => { maintenanceRun(); return new List<IMaintenanceTasksData>(); });
            await host.StartAsync();
            return host;
        }
    }

    /// <summary>
    /// The timer-job rows of the configuration database (parameters by job identifier or name) and the job states saved,
    /// the latest time per job and status loaded back with the parameters as the database keeps them. One for the whole
    /// run: the job status queue keeps the first data access it resolves. States reported before Use are an earlier test's.
    /// </summary>
    public class TimerJobRows : ITimerJobDataAccess
    {
        private static readonly TimerJobRows Instance = new();
        private readonly List<ITimerJobBaseInfo> _jobs = new();
        private readonly Dictionary<string, Dictionary<string, string>> _parameters = new();
        private readonly ConcurrentDictionary<(string Job, TimerJobStateStatusType Status), DateTime> _states = new();

        private DateTime _since;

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
            Instance._states.Clear();
            Instance.Saved.Clear();
            Instance.ProcessInfo = null;
            Instance._since = DateTime.UtcNow;
            return Fake<ITimerJobDataAccess>.Register(Instance) as TimerJobRows;
        }

        /// <summary>
        /// An enabled job with its own further parameters, last executed the given time ago.
        /// </summary>
        public void Add(string classIdentifier, string identifier, string name, int interval, string intervalUnit, TimeSpan executedAgo, params (string Key, string Value)[] more)
        {
            _jobs.Add(new BL.Maintenance.Timer.Jobs.Base.TimerJobBaseInfo { ClassIdentifier = classIdentifier, Name = name });
            _parameters[identifier] = new[] { ("Name", name), ("Interval", interval.ToString()), ("IntervalUnit", intervalUnit) }.Concat(more).ToDictionary(o => o.Item1, o => o.Item2);
            _parameters.TryAdd(name, new());
            _parameters[name]["IsEnabled"] = "1";
            _states[(identifier, TimerJobStateStatusType.Executed)] = DateTime.UtcNow - executedAgo;
        }

        public List<ITimerJobBaseInfo> GetJobsToRun() => _jobs.ToList();

        public Task SaveJobStateBulk(List<ITimerJobStateItemWithId> items)
        {
            items.Where(o => o.TimeUtc >= _since).ToList().ForEach(o => { Saved.Enqueue(o); _states[(o.JobIdentifier, o.StatusType)] = o.TimeUtc; });
            return Task.CompletedTask;
        }

        public TParametersType LoadParameters<TParametersType>(string jobIdentifier) where TParametersType : ITimerJobParameters
        {
            var parameters = IocManager.Instance.Resolve<ITimerJobParameters>(typeof(TParametersType).Name);
            parameters.Init(_parameters[jobIdentifier]);
            foreach (var state in _states.Where(o => o.Key.Job == jobIdentifier))
            {
                var item = IocManager.Instance.Resolve<ITimerJobStateItem>();
                (item.StatusType, item.TimeUtc) = (state.Key.Status, state.Value);
                parameters.JosState.Add(item);
            }
            return (TParametersType)parameters;
        }

        public TParametersType LoadDynamicParameter<TParametersType>(string jobIdentifier) where TParametersType : ITimerJobDynamicParameters
        {
            var parameters = IocManager.Instance.Resolve<ITimerJobDynamicParameters>(typeof(TParametersType).Name);
            parameters.Init(_parameters[jobIdentifier]);
            return (TParametersType)parameters;
        }

        public AnalyzerProcessInfo ProcessInfo { get; set; }

        public AnalyzerProcessInfo GetAnalyzerProcessInfo(int processId) => ProcessInfo;

        public bool HasStatus(string jobId, TimerJobStateStatusType status, DateTime minDate, DateTime maxDate) =>
            Saved.Any(o => o.JobIdentifier == jobId && o.StatusType == status && o.TimeUtc >= minDate && o.TimeUtc <= maxDate);

        public List<IActivityProcessPanelListBulkGroup> AnalyzerJobTryExecute(int processId, string dependentProcesses, int bulkSize) => new();
    }
}
