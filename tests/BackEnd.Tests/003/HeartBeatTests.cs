using BackEndHost;
using BL.Maintenance.HeartBeat;
using ElraRa.Infrastructure.heartBeat;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.TimerUtils;
using Xunit;

namespace BackEnd.Tests.Maintenance
{
    /// <summary>
    /// The active/standby election between copies of a service that hear each other's heartbeats.
    /// </summary>
    public class HeartBeatTests
    {
        private static readonly IHeartBeatHandlerParameters Parameters = Fake<IHeartBeatHandlerParameters>.Of((name, args) => name == "get_Interval" ? 5d : 3d);

        [Fact]
        public void FirstCopyToHearItsOwnHeartbeatTwiceBecomesActiveAndTheOtherStandsBy()
        {
            var (timerA, timerB) = (new ManualTimer(), new ManualTimer());
            var (a, b) = (new HeartBeatHandler(timerA), new HeartBeatHandler(timerB));
            var sender = Fake<IHeartBeatMessageSender>.Of((name, args) =>
            {
                a.OnHeartBeatMessageReceived((DateTime)args[0], (string)args[1]);
                b.OnHeartBeatMessageReceived((DateTime)args[0], (string)args[1]);
                return null;
            });
            var changes = new List<(string, bool)>();
            a.StateChanged += (_, e) => changes.Add((e.InstanceId, e.Active));
            b.StateChanged += (_, e) => changes.Add((e.InstanceId, e.Active));
            a.Init(Parameters, sender);
            b.Init(Parameters, sender);

            timerA.Tick();
            timerA.Tick();
            timerB.Tick();
            timerA.Tick();

            Assert.Equal(new[] { (a.InstanceId, true), (b.InstanceId, false) }, changes);
            Assert.Equal(new[] { (15000d, false), (5000d, true) }, timerA.Inits);
        }

        [Fact]
        public void HeartbeatSentOverTheBrokerReachesTheHandler()
        {
            Program.CreateHost();
            var timer = (ManualTimer)Fake<ITimerComponent>.Register(new ManualTimer());
            var handler = (HeartBeatHandler)IocManager.Instance.Resolve<IHeartBeatHandler>();
            var changes = new List<bool>();
            handler.StateChanged += (_, e) => changes.Add(e.Active);

            handler.Init(Parameters, IocManager.Instance.Resolve<IHeartBeatMessageSender>());
            timer.Tick();
            timer.Tick();

            Assert.Equal(new[] { true }, changes);
        }
    }
}
