using System.Collections.Concurrent;
using System.Reflection;
using System.Timers;
using Castle.MicroKernel.Registration;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.Analyzer;
using ElraRa.Infrastructure.TimerUtils;

namespace BackEnd.Tests.Maintenance
{
    /// <summary>
    /// A test double of an interface: every call goes to the handler with the method's name and arguments.
    /// </summary>
    public class Double<T> : DispatchProxy where T : class
    {
        private Func<string, object[], object> _handler;

        public static T Of(Func<string, object[], object> handler)
        {
            var proxy = DispatchProxy.Create<T, Double<T>>();
            ((Double<T>)(object)proxy)._handler = handler;
            return proxy;
        }

        /// <summary>
        /// The double, registered as the default T (ahead of what the Host registered).
        /// </summary>
        public static T Use(Func<string, object[], object> handler)
        {
            return Register(Of(handler));
        }

        public static T Register(T instance)
        {
            IocManager.Instance.Container.Register(Component.For<T>().Instance(instance).IsDefault().Named(Guid.NewGuid().ToString()));
            return instance;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args) => _handler(targetMethod.Name, args);
    }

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

        public static TimerJobRows Use()
        {
            Instance._jobs.Clear();
            Instance._parameters.Clear();
            Instance._lastExecuted.Clear();
            Instance.Saved.Clear();
            return Double<ITimerJobDataAccess>.Register(Instance) as TimerJobRows;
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

        public List<IActivityProcessPanelListBulkGroup> AnalyzerJobTryExecute(int processId, string dependentProcesses, int bulkSize) => new();
    }
}
