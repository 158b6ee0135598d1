/*
 * Each test builds a payload through the factory the Host registers, publishes it under a consumer
 * name and checks the single response type that comes back. Program.CreateHost runs first in every
 * test, because both helpers below resolve their services from the container it fills. A Fake then
 * stands in for the manager the consumer calls. Its lambda gets the name of each member called, so
 * a test can record the order of calls or choose the result for each one.
 */
using BackEndHost;
using ElraRa.Infrastructure.Enums.AdlPushConfig;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Maintenance;
using ElraRa.Infrastructure.Interfaces.Panel;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using Xunit;

namespace BackEnd.Tests.Maintenance
{
    /// <summary>
    /// The maintenance and push-config consumers, handed payloads through the broker under the names the Host registers.
    /// </summary>
    public class ConsumerTests
    {
        [Theory]
        [InlineData(false, MessageConsumerResponseTypes.Ok)]
        [InlineData(true, MessageConsumerResponseTypes.Nack)]
        public void MaintenanceConsumerRunsTheTasksAndNacksAFailedRun(bool fails, MessageConsumerResponseTypes expected)
        {
            Program.CreateHost();
            // When fails is true every manager call throws, and the consumer answers Nack instead
            // of Ok.
            Fake<IMaintenanceManager>.Use((name, args) => fails ? throw new InvalidOperationException("no database") : new List<IMaintenanceTasksData>());

            Assert.Equal(expected, Publish("Maintenance", Build<IMaintenanceJobServerMessagePayload>()));
        }

        [Fact]
        public void TaskReaderRefreshesTheGroupAndMarksItsJobFinishedButAnswersUnknownTypeToAnotherPayload()
        {
            Program.CreateHost();
            var calls = new List<string>();
            // Only GetPanelTasks gets a result, an empty task list; every other call returns null
            // and is only recorded.
            Fake<IPanelsDataManagerAdl>.Use((name, args) => { calls.Add(name); return name == nameof(IPanelsDataManagerAdl.GetPanelTasks) ? new List<IUpdatePanelTask>() : null; });
            var group = Build<IPushConfigPanelGroupsServerMessagePayload>();
            (group.StartPanelId, group.EndPanelId, group.ProcessId) = (1, 500, 7);

            Assert.Equal(MessageConsumerResponseTypes.Ok, Publish("TaskReaderService", group));
            // A maintenance payload sent to the task reader comes back as UnKnownType. Since the
            // list checked next holds only four calls, this publish adds none.
            Assert.Equal(MessageConsumerResponseTypes.UnKnownType, Publish("TaskReaderService", Build<IMaintenanceJobServerMessagePayload>()));
            Assert.Equal(new[] { "SetExpiredBulkPanelPushConfigState", "RecoverBulkPanelPushConfigState", "GetPanelTasks", "UpdatePanelActivityProcessJobFinished" }, calls);
        }

        [Theory]
        [InlineData(EState.PendingInit, new[] { "GetPanelPushConfigLatestSet", "PanelPushConfigCloseOlderSets", "GetPanelCurrentOnlineState" })]
        [InlineData(EState.Inprogress, new[] { "GetPanelPushConfigLatestSet" })]
        public void FileGenerationActsOnlyOnAPanelWhoseLatestSetIsPendingInit(EState latestSet, string[] expectedCalls)
        {
            Program.CreateHost();
            var calls = new List<string>();
            // GetPanelCurrentOnlineState returns false; every other call returns the state under
            // test as a nullable int. GetPanelPushConfigLatestSet therefore reports that state,
            // and with Inprogress the consumer stops right after it.
            Fake<IPanelsDataManagerAdl>.Use((name, args) => { calls.Add(name); return name == "GetPanelCurrentOnlineState" ? false : (int?)latestSet; });
            var payload = Build<IPushConfigFileGenerationServerMessagePayload>();
            payload.AccountIdentifier = "00012345";

            Assert.Equal(MessageConsumerResponseTypes.Ok, Publish("FileGenerationTaskReaderService", payload));
            Assert.Equal(expectedCalls, calls);
        }

        /// <summary>
        /// A new factory is resolved on each call, so this only works once CreateHost has filled
        /// IocManager.
        /// </summary>
        private static T Build<T>() where T : IServerMessagePayload => IocManager.Instance.Resolve<IServerMessagePayloadFactory>().Build<T>();

        private static MessageConsumerResponseTypes Publish(string name, IServerMessagePayload payload)
        {
            using var publisher = ServiceBrokerCache.Instance.GetPublisherProxy(name);
            // The call blocks on Result. Assert.Single fails unless exactly one response came
            // back, and the proxy is disposed after the call.
            return Assert.Single(publisher.Publish(IocManager.Instance.Resolve<IServerMessageBuilder>().Build(payload)).Result).ResponseType;
        }
    }
}
