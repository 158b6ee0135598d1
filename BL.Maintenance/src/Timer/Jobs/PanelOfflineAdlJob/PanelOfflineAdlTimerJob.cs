/*
 * Publishes panel-offline work as a series of panel id ranges. The ADL panels data manager splits
 * the panels into groups of the configured bulk size. Each group becomes a payload carrying its
 * count and its first and last panel id, which the server message builder wraps for publishing
 * through one publisher. The run succeeds only if every range is accepted, and ShouldRun always
 * allows it to run.
 */
using BL.Maintenance.Timer.Jobs.Base;
using PostSharp.Patterns.Diagnostics;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.PanelOffline;

namespace BL.Maintenance.Timer.Jobs.PanelOfflineAdlJob;

public class PanelOfflineAdlTimerJob : TimerJobBase<ITimerJobPanelOfflineParameters>
{
    private const string JobIdentifier = "PanelOfflineAdlTimerJob";
    private const string MessageBindingKey = "PanelOfflineAdl";

    private readonly IPanelsDataManagerAdl _panelsDataManager;

    private readonly IServerMessageBuilder _serverMessageBuilder;

    public PanelOfflineAdlTimerJob(ITimerJobsHandler timerEngineHandler, IPanelsDataManagerAdl panelsDataManager,
        IServerMessageBuilder serverMessageBuilder, IServiceBrokerCache serviceBrokerCache, IServerMessagePayloadFactory serverMessagePayloadFactory)
        : base(timerEngineHandler, serviceBrokerCache, serverMessagePayloadFactory, serverMessageBuilder)
    {
        _panelsDataManager = panelsDataManager;
        _serverMessageBuilder = serverMessageBuilder;
    }

    [Log]
    protected override bool ExecuteJob()
    {
        // The publisher proxy is disposed when the block ends, including on the early return after
        // a failed publish.
        using (var publisher = ServiceBrokerCache.GetPublisherProxy("TimerEngine"))
        {
            // The bulk size comes from the parameters object, so Parameters must be loaded before
            // the job runs; if no groups come back, nothing is published and the run reports
            // success.
            foreach (var panelGroup in _panelsDataManager.GetPanelsGroups(Parameters.PanelsBulkSize))
            {
                var payload = BuildMessagePayload(panelGroup);
                var message = _serverMessageBuilder.Build(payload);
                // Routed by the binding key, so the range reaches the consumers bound to that key.
                // Each publish is awaited before the next; a rejected range ends the run as failed.
                if (publisher.Publish(message, [MessageBindingKey]).Result.IsAnyResponseNotSuccess())
                    return false;
            }

            return true;
        }
    }

    [Log]
    private IPanelGroupsServerMessagePayload BuildMessagePayload(IPanelListBulkGroup panelGroup)
    {
        // The payload is resolved from the IoC container and then filled in; only the range
        // bounds, the count and the group type are set here.
        var serverMessagePayload = IocManager.Instance.Resolve<IPanelGroupsServerMessagePayload>();
        serverMessagePayload.PanelsCount = panelGroup.PanelsCount;
        serverMessagePayload.StartPanelId = panelGroup.StartPanelId;
        serverMessagePayload.EndPanelId = panelGroup.EndPanelId;
        serverMessagePayload.GroupType = PanelGroupsPayloadTypesEnum.PanelOffline;

        return serverMessagePayload;
    }

    [Log]
    protected override string GetJobIdentifier()
    {
        return JobIdentifier;
    }

    [Log]
    protected override bool ShouldRun()
    {
        return true;
    }
}
