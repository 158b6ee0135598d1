using BackEndHost;
using BL.Maintenance.Timer;
using BL.Maintenance.Timer.Jobs.Base;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Maintenance;
using ElraRa.Infrastructure.Interfaces.Timer;
using Xunit;

namespace BackEnd.Tests.Maintenance
{
    /// <summary>
    /// The timer engine and its jobs as the Host registers them, with the configuration rows of a test double.
    /// </summary>
    public class TimerEngineTests
    {
        [Fact]
        public void DueJobIsPublishedToTheExecutorWhichRunsItAndRecordsItsState()
        {
            Program.CreateHost();
            var rows = TimerJobRows.Use();
            rows.Add("MaintenanceTimerJob", "MaintenanceTimerJob", "Maintenance", 1, "Minutes", TimeSpan.FromMinutes(2));
            var maintenanceRuns = 0;
            Fake<IMaintenanceManager>.Use((name, args) => { maintenanceRuns++; return new List<IMaintenanceTasksData>(); });
            var timer = new ManualTimer();

            using (var engine = new TimerEngine(IocManager.Instance.Resolve<ITimerJobsHandler>(), timer))
            {
                engine.ActivateTimerJobs();
                timer.Tick();
                timer.Tick();
            }

            Assert.Equal(1, maintenanceRuns);
            var states = rows.Saved.Where(o => o.JobIdentifier == "MaintenanceTimerJob").Select(o => o.StatusType).ToList();
            Assert.Equal(new[] { TimerJobStateStatusType.Start, TimerJobStateStatusType.ExecuteTime, TimerJobStateStatusType.Executing,
                TimerJobStateStatusType.StartExecuteTime, TimerJobStateStatusType.SendMessageToTimerJobExecutor }, states.Take(5));
        }

        [Theory]
        [InlineData(null, false)]
        [InlineData(120, false)]
        [InlineData(400, true)]
        public void SchedulerIsDueOnceTheIntervalHasPassedSinceTheLastExecutedRun(int? executedSecondsAgo, bool due)
        {
            var state = new TimerJobState();
            if (executedSecondsAgo.HasValue)
            {
                state.Add(new TimerJobStateItem { StatusType = TimerJobStateStatusType.Executed, TimeUtc = DateTime.UtcNow.AddSeconds(-executedSecondsAgo.Value) });
            }
            var scheduler = new TimerEngineScheduler();

            scheduler.Init(new TimerEngineTimerParameters { IntervalSeconds = 300, JobState = state });
            var dueAtStart = scheduler.IsExecuteTime();
            scheduler.OnExecuted();

            Assert.Equal((due, false), (dueAtStart, scheduler.IsExecuteTime()));
        }

        [Theory]
        [InlineData("Seconds", true)]
        [InlineData("Minutes", false)]
        public void JobIntervalIsCountedInItsConfiguredUnit(string intervalUnit, bool due)
        {
            Program.CreateHost();
            TimerJobRows.Use().Add("MaintenanceTimerJob", "MaintenanceTimerJob", "Maintenance", 100, intervalUnit, TimeSpan.FromSeconds(150));
            var executed = new List<object>();
            Fake<ITimerJobsExecutorEngine>.Use((name, args) => { executed.Add(args[0]); return true; });
            var job = IocManager.Instance.Resolve<ITimerJob>("MaintenanceTimerJob");

            job.Init("Maintenance");
            job.Start();
            job.ShouldExecuteByScheduler();

            Assert.Equal(due ? new object[] { "Maintenance" } : Array.Empty<object>(), executed);
        }
    }
}
