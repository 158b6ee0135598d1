/*
 * Starts the Host with TimerJobRows as its job configuration and a ManualTimer, which it ticks
 * until this copy is elected and the engine checks which jobs are due. Maintenance runs are
 * counted through the maintenance manager double. Whether a job runs follows from its interval and
 * unit against the Executed time held in the rows, including a time saved by an earlier host. The
 * panel-group case calls the executor directly.
 */
using BackEndHost;
using Castle.MicroKernel.Registration;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.Analyzer;
using Microsoft.Extensions.Hosting;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using Xunit;

namespace BackEnd.Tests.Maintenance
{
    /// <summary>
    /// The timer engine as the Host runs it once this copy is elected, with the configuration rows of a test double: a due
    /// job is published to the executor, which runs it and records its state. A job's panel groups go to consumers that
    /// stand for the services outside this repository.
    /// </summary>
    public class TimerEngineTests
    {
        private ManualTimer _timer;
        /// <summary>
        /// Counts maintenance manager calls, one per maintenance run, across every host a test
        /// starts.
        /// </summary>
        private int _maintenanceRuns;

        [Fact]
        public async Task JobThatRanIsAfterANewStartDueFromItsRecordedRun()
        {
            var rows = TimerJobRows.Use();
            // The interval is 3 s and the last run was 4 s ago, so the job is due and the third
            // tick of StartElected runs it once.
            rows.Add("MaintenanceTimerJob", "MaintenanceTimerJob", "Maintenance", 3, "Seconds", TimeSpan.FromSeconds(4));
            using (var host = await StartElected(rows))
            {
                await host.StopAsync();
            }
            // Saved keeps only states timed after Use, so this is the first host's single run.
            // SaveJobStateBulk also stored the time for the next load.
            var executed = rows.Saved.Single(o => o.StatusType == TimerJobStateStatusType.Executed).TimeUtc;
            await Task.Delay(1000);

            var restarted = DateTime.UtcNow;
            using var restartedHost = await StartElected(rows);
            // The expected value is 1: at restart the recorded run is about 1 s old, under the 3 s
            // interval, so the job is not rerun yet.
            var runsAtRestart = _maintenanceRuns;
            while (_maintenanceRuns == 1 && DateTime.UtcNow < restarted.AddSeconds(10))
            {
                await Task.Delay(50);
                _timer.Tick();
            }

            Assert.Equal((1, 2), (runsAtRestart, _maintenanceRuns));
            // The rerun falls at least 3 s after the recorded run and no later than 3 s after the
            // restart, so the interval counts from the saved run.
            Assert.InRange(DateTime.UtcNow, executed.AddSeconds(3), restarted.AddSeconds(3));
        }

        [Theory]
        [InlineData("Seconds", 1)]
        [InlineData("Minutes", 0)]
        public async Task JobIntervalIsCountedInItsConfiguredUnit(string intervalUnit, int runs)
        {
            var rows = TimerJobRows.Use();
            // The interval is 100 units after a run 150 s ago. In seconds the job is overdue and
            // runs on the third tick; in minutes it is not due.
            rows.Add("MaintenanceTimerJob", "MaintenanceTimerJob", "Maintenance", 100, intervalUnit, TimeSpan.FromSeconds(150));

            using var host = await StartElected(rows);

            Assert.Equal(runs, _maintenanceRuns);
        }

        [Theory]
        [InlineData("PanelOfflineAdlTimerJob", "PanelOfflineAdlTimerJob", "PanelOfflineAdl", "TimerEngine")]
        [InlineData("PairedDeviceOfflineTimerJob", "PairedDeviceOfflineTimerJob", "PairedDeviceOffline", "TimerEngine")]
        [InlineData("AnalyzerLongTermTasksJob", "AnalyzerLongTerm", "AnalyzerLongTerm", "TimerEngine_AnalyzerLongTermJobsService")]
        public void PanelGroupRejectedByTheBrokerEndsTheRun(string classIdentifier, string identifier, string name, string publisher)
        {
            Program.CreateHost();
            var rows = TimerJobRows.Use();
            rows.ProcessInfo = new AnalyzerProcessInfo();
            rows.Add(classIdentifier, identifier, name, 1, "Seconds", TimeSpan.Zero, ("BulkSize", "10"), ("ProcessId", "5"), ("DependantProcesses", ""));
            // Each panel query returns two groups, so a run that ignored the broker's answer would
            // publish twice.
            Fake<IPanelsDataManagerAdl>.Use((method, args) => method switch
            {
                "GetPanelsGroups" => new List<IPanelListBulkGroup> { new PanelListBulkGroup(), new PanelListBulkGroup() },
                "GetPanelsGroupsForActivityProcess" => new List<IActivityProcessPanelListBulkGroup> { new ActivityProcessPanelListBulkGroup(), new ActivityProcessPanelListBulkGroup() },
                _ => true
            });
            var sent = 0;
            // The consumer is registered under the publisher name given for each job, and it
            // refuses every message with Nack.
            IocManager.Instance.Container.Register(Component.For<IServiceBrokerMessageConsumer>().Named(publisher)
                .Instance(Fake<IServiceBrokerMessageConsumer>.Of((method, args) => { Interlocked.Increment(ref sent); return MessageConsumerResponse.Nack(); })));

            IocManager.Instance.Resolve<ITimerJobsExecutorEngine>().ExecuteJob(name);
            // The Host is neither started nor elected here; the wait lets a publish made off the
            // test thread land before counting.
            Thread.Sleep(200);

            Assert.Equal(1, sent);
        }

        /// <summary>
        /// Two heartbeats of its own elect this copy; the third tick is the timer engine's first.
        /// </summary>
        private async Task<IHost> StartElected(TimerJobRows rows)
        {
            // A new timer for each start, so the restart test's loop ticks only the restarted
            // host.
            _timer = new ManualTimer();
            var host = await MaintenanceHost.StartAsync(rows, _timer, () => _maintenanceRuns++);
            _timer.Tick();
            _timer.Tick();
            _timer.Tick();
            return host;
        }
    }
}
