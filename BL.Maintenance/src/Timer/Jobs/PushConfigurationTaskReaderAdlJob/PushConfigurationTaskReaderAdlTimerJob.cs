/*
 * Sends push-configuration work for one process to the message broker, one message for each group
 * of panels. ShouldRun returns what the ADL panels data manager reports from
 * PanelProcessCheckAllJobsDone for Parameters.ProcessId. ExecuteJob asks the same data manager for
 * that process's panel groups, sized by Parameters.PanelsBulkSize. It turns each group into a
 * payload, wraps it with the server message builder and publishes it through one publisher proxy
 * under a fixed binding key. Subclasses only supply the identifier that GetJobIdentifier returns.
 */
using BL.Maintenance.Timer.Jobs.Base;
using LORRITOR.EnterpriseLibrary.Aspects.Logging.TimeDiff.Process;
using LORRITOR.EnterpriseLibrary.Aspects.Logging.TimeDiff.Service;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using System.Linq;
using System.Collections.Generic;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.PushConfiguration;

namespace BL.Maintenance.Timer.Jobs.PushConfigurationTaskReaderAdlJob
{
    /// <summary>
    /// Push configuration process for adl panels
    /// </summary>
    [TimeDiffProcessLogPostSharp]
    [TimeDiffServiceLogPostSharp]
    public abstract class PushConfigurationTaskReaderAdlTimerJob : TimerJobBase<ITimerJobPushConfigurationTaskReaderParameters>
    {
        /// <summary>
        /// Routing key for every group message, passed to Publish as a one-item binding list.
        /// </summary>
        private const string MessageBindingKey = "PushConfigurationTaskReaderAdl";
        private readonly IPanelsDataManagerAdl _panelsDataManager;
        private readonly IServerMessageBuilder _serverMessageBuilder;

        /// <summary>
        /// Each concrete job sets this value, and GetJobIdentifier returns it.
        /// </summary>
        protected abstract string JobIdentifier { get; }

        public PushConfigurationTaskReaderAdlTimerJob(ITimerJobsHandler timerEngineHandler,
            IPanelsDataManagerAdl panelsDataManager,
            IServerMessageBuilder serverMessageBuilder,
            IServiceBrokerCache serviceBrokerCache,
            IServerMessagePayloadFactory serverMessagePayloadFactory)
            : base(timerEngineHandler, serviceBrokerCache, serverMessagePayloadFactory, serverMessageBuilder)
        {
            _panelsDataManager = panelsDataManager;
            // The message builder also goes to the base constructor; this copy is used in
            // ExecuteJob to wrap each group payload.
            _serverMessageBuilder = serverMessageBuilder;
        }

        /// <summary>
        /// Execute
        /// </summary>
        [TimeDiffProcessLogPostSharp]
        [TimeDiffServiceLogPostSharp]
        protected override bool ExecuteJob()
        {
            // One proxy, fetched from the service broker cache by a fixed name, serves every group
            // in the run. The using block disposes it both after the loop and on an early false
            // return.
            using (IPaganiniPublisherProxy paganiniPublisherProxy = ServiceBrokerCache.GetPublisherProxy("TimerEngine_PushConfigurationTaskReader"))            
            {
                //over all panels groups
                foreach (var panelsGroup in _panelsDataManager.GetPanelsGroupsForJobProcess(Parameters.ProcessId, Parameters.PanelsBulkSize))
                {
                    // Each group gets its own payload and message, so one message stands for one
                    // panel range.
                    var payload = BuildMessagePayload(panelsGroup);
                    var serverMessage = _serverMessageBuilder.Build(payload);

                    // Reading Result blocks until the broker answers, so groups are published one
                    // at a time and in the order the data manager returns them; a failed publish
                    // ends the run as failed.
                    if (paganiniPublisherProxy.Publish(serverMessage, new List<string> { MessageBindingKey }).Result.Any(o => o.IsSuccessResponse() == false))
                        return false;
                }
                // Returns true once every group has been published, including when the process
                // has no groups.
                return true;
            }
        }

        /// <summary>
        /// Build message payload from panel group
        /// </summary>
        [TimeDiffProcessLogPostSharp]
        [TimeDiffServiceLogPostSharp]
        private IPushConfigPanelGroupsServerMessagePayload BuildMessagePayload(IPushConfigurationTaskPanelListBulkGroup panelGroup)
        {
            // The payload is resolved from IocManager once for each group, not built through the
            // payload factory passed to the constructor.
            var payload = IocManager.Instance.Resolve<IPushConfigPanelGroupsServerMessagePayload>();           
            payload.StartPanelId = panelGroup.StartPanelId;
            payload.EndPanelId = panelGroup.EndPanelId;
            payload.TaskId = panelGroup.TaskId;
            payload.ProcessId = panelGroup.ProcessId;
            // The service package comes from the job parameters rather than from the group, so
            // every message in one run carries the same value.
            payload.PanelServicePackage = Parameters.PanelServicePackage;
            return payload;
        }

        /// <summary>
        /// getting job identifier
        /// </summary>
        [TimeDiffProcessLogPostSharp]
        [TimeDiffServiceLogPostSharp]
        protected override string GetJobIdentifier()
        {
            return JobIdentifier;
        }

        /// <summary>
        /// Should execute
        /// </summary>
        [TimeDiffProcessLogPostSharp]
        [TimeDiffServiceLogPostSharp]
        protected override bool ShouldRun()
        {
            // A false result here means the job does not run.
            return _panelsDataManager.PanelProcessCheckAllJobsDone(Parameters.ProcessId);
        }
    }
}
