using ElraRa.Infrastructure.heartBeat;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using Xunit;

namespace BackEnd.Tests.Maintenance
{
    /// <summary>
    /// The active/standby election that the Host starts: only the elected copy activates the timer engine and publishes due
    /// jobs. One timer, ticked by the test, drives this copy's heartbeats and (once it runs) the engine.
    /// </summary>
    public class HeartBeatTests
    {
        private readonly ManualTimer _timer = new();
        private readonly TimerJobRows _rows = TimerJobRows.Use();
        private int _maintenanceRuns;

        public HeartBeatTests()
        {
            _rows.Add("MaintenanceTimerJob", "MaintenanceTimerJob", "Maintenance", 1, "Minutes", TimeSpan.FromMinutes(2));
        }

        [Fact]
        public async Task CopyBecomesActiveAfterItsOwnTwoHeartbeatsAndOnlyThenPublishesADueJob()
        {
            using var host = await MaintenanceHost.StartAsync(_rows, _timer, () => _maintenanceRuns++);

            _timer.Tick();
            _timer.Tick();
            var runsWhenElected = _maintenanceRuns;
            _timer.Tick();

            Assert.Equal((0, 1), (runsWhenElected, _maintenanceRuns));
            Assert.Equal(new[] { (15000d, false), (5000d, true), (10000d, true) }, _timer.Inits);
        }

        [Fact]
        public async Task CopyThatHearsAnotherCopysHeartbeatsStandsByAndPublishesNothing()
        {
            using var host = await MaintenanceHost.StartAsync(_rows, _timer, () => _maintenanceRuns++);
            var otherCopy = IocManager.Instance.Resolve<IHeartBeatMessageSender>();

            for (var i = 0; i < 3; i++)
            {
                _timer.Tick();
                otherCopy.Send(DateTime.UtcNow, "other copy");
            }

            Assert.Equal(0, _maintenanceRuns);
            Assert.DoesNotContain((10000d, true), _timer.Inits);
        }
    }
}
