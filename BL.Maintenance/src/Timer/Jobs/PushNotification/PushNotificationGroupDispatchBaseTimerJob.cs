/*
 * Splits panels into id-range groups and publishes one server message for each group and push type
 * through a service-broker publisher. ExecuteJob gets the groups using the bulk size from the job
 * parameters. BuildMessagePayload fills a payload for each pair, the message builder turns it into
 * a message, and the job waits on each publish in turn. Subclasses supply only JobIdentifier,
 * which GetJobIdentifier hands to the base job.
 */
namespace BL.Maintenance.Timer.Jobs.PushNotification
{
    using ServiceBroker.Infrastructure.Cache;
    using ServiceBroker.Infrastructure.Interfaces;
    using ServiceBroker.Infrastructure.Interfaces.Payloads;
    using ElraRa.Infrastructure.Entites;
    using ElraRa.Infrastructure.Infrastructure.Ioc;
    using ElraRa.Infrastructure.Interfaces.Panel;
    using ElraRa.Infrastructure.Interfaces.Timer;
    using ElraRa.Infrastructure.Interfaces.Timer.PushNotification;

    public abstract class PushNotificationGroupDispatchBaseTimerJob : BL.Maintenance.Timer.Jobs.Base.TimerJobBase<ITimerJobPushNotificationGroupDispatchParameters>
    {
        private readonly IServerMessageBuilder _serverMessageBuilder;
        private readonly IPanelsDataManagerAdl _panelsDataManagerAdl;

        protected abstract string JobIdentifier { get; }

        public PushNotificationGroupDispatchBaseTimerJob(
            ITimerJobsHandler timerEngineHandler,
            IServiceBrokerCache serviceBrokerCache,
            IServerMessageBuilder serverMessageBuilder,
            IPanelsDataManagerAdl panelsDataManagerAdl,
            IServerMessagePayloadFactory serverMessagePayloadFactory)
            : base(timerEngineHandler, serviceBrokerCache, serverMessagePayloadFactory, serverMessageBuilder)
        {
            this._serverMessageBuilder = serverMessageBuilder;
            this._panelsDataManagerAdl = panelsDataManagerAdl;
        }


        protected override bool ExecuteJob()
        {
            // The proxy is disposed once all groups are sent, or when an exception leaves the
            // loops.
            using (IPaganiniPublisherProxy publisher = ServiceBrokerCache.GetPublisherProxy("TimerEngine_PushNotificationGroupDispatch"))
            {
                // Throws InvalidCastException if the parameters object does not also implement
                // IPanleBulkSizeJobParameter.
                var groups = _panelsDataManagerAdl.GetPanelsGroups(((IPanleBulkSizeJobParameter)Parameters).PanelsBulkSize);
                var pushTypes = Parameters.PushTypes;

                // Groups form the outer loop. With 3 groups and 2 push types, 6 messages are
                // published, and both push types for one group go out before the next group
                // starts.
                foreach (var panelGroup in groups)
                {
                    foreach (var pushType in pushTypes)
                    {
                        var payload = BuildMessagePayload(panelGroup, pushType);
                        var message = _serverMessageBuilder.Build(payload);
                        // Result blocks until each publish finishes, so messages go out one at a
                        // time. A failed publish throws here and stops the remaining ones.
                        _ = publisher.Publish(message).Result;
                    }
                }
            }

            // Reached only when every publish completed without throwing.
            return true;
        }

        private IPushNotificationPanelGroupsServerMessagePayload BuildMessagePayload(IPanelListBulkGroup panelGroup, PushTypes pushType)
        {
            var payload = IocManager.Instance.Resolve<IPushNotificationPanelGroupsServerMessagePayload>();
            payload.StartPanelId = panelGroup.StartPanelId;
            payload.EndPanelId = panelGroup.EndPanelId;
            payload.ApplicationId = Parameters.ApplicationId;
            payload.PushType = pushType;
            return payload;
        }

        protected override string GetJobIdentifier()
        {
            return JobIdentifier;
        }

        protected override bool ShouldRun()
        {
            return true;
        }
    }
}
