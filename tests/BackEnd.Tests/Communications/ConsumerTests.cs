/*
 * Builds the Host, replaces the handlers behind two broker consumers with doubles, and publishes
 * payloads to each consumer by its registered name. Publish takes the single response, so each
 * test checks both the response type and the arguments the doubles were given.
 */
using BackEndHost;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.JsonEntities;
using ServiceBroker.Delivery.Common.Dto.Payloads;
using ServiceBroker.Delivery.Common.Dto.Payloads.Timer;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using Xunit;

namespace BackEnd.Tests.Communications
{
    /// <summary>
    /// The time-zone and timer-executor consumers, reached through the broker under the names the Host registers them by.
    /// </summary>
    public class ConsumerTests
    {
        [Fact]
        public void TimeZoneConsumerHandsThePayloadToThePanelHandlerAndAnswersErrorForAnotherPayload()
        {
            Program.CreateHost();
            var calls = new List<object[]>();
            Fake<IPanelCommandSendingHandler>.Use((name, args) => true);
            // Records the arguments of each call and answers Ok.
            Fake<IAdlPanelHandler>.Use((name, args) => { calls.Add(args); return ResponseCode.Ok; });
            var timeZone = new PanelTimeZoneData { Id = 3 };

            var ok = Publish("ParserPanelCommandMessageConsumer", new ModifyPanelTimeZoneDataCommandPayload { TimeZone = timeZone, PanelAccount = "00012345", PanelTimeZoneChangeInterval = 60, PanelId = 77 });
            // A payload of another type reaches the same consumer but makes no handler call, as
            // the single recorded call below shows.
            var error = Publish("ParserPanelCommandMessageConsumer", new SmsMessagePayload());

            Assert.Equal((MessageConsumerResponseTypes.Ok, MessageConsumerResponseTypes.Error), (ok, error));
            // The five arguments arrive in this order: time zone, account, change interval, panel
            // id and false.
            Assert.Equal(new object[] { timeZone, "00012345", 60, 77, false }, Assert.Single(calls));
        }

        /// <summary>
        /// A job that returns true is acknowledged Ok; one that returns false is answered Nack.
        /// </summary>
        [Theory]
        [InlineData(true, MessageConsumerResponseTypes.Ok)]
        [InlineData(false, MessageConsumerResponseTypes.Nack)]
        public void TimerExecutorConsumerRunsTheJob(bool jobResult, MessageConsumerResponseTypes expected)
        {
            Program.CreateHost();
            var jobs = new List<string>();
            Fake<ITimerJobsExecutorEngine>.Use((name, args) => { jobs.Add((string)args[0]); return jobResult; });

            Assert.Equal(expected, Publish("TimerServiceExecutor", new TimerJobMessagePayload { JobIdentifier = "PanelOfflineTimerJob" }));
            Assert.Equal(new[] { "PanelOfflineTimerJob" }, jobs);
        }

        private static MessageConsumerResponseTypes Publish(string name, IServerMessagePayload payload)
        {
            using var publisher = ServiceBrokerCache.Instance.GetPublisherProxy(name);
            // .Result blocks on the publish; Assert.Single fails unless exactly one consumer
            // answered.
            return Assert.Single(publisher.Publish(new ServerMessage(payload)).Result).ResponseType;
        }
    }
}
