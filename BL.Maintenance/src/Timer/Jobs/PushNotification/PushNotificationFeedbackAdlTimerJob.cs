using BL.Maintenance.Timer.Jobs.Base;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using System;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.PushNotification;

namespace BL.Maintenance.Timer.Jobs.PushNotification;

/// <summary>
/// Timer job that sends push-notification feedback requests through the service broker, one round
/// for each push type in its parameters, using the application id and panel bulk size from those
/// parameters.
/// </summary>
public class PushNotificationFeedbackAdlTimerJob
    : TimerJobBase<ITimerJobPushNotificationFeedbackParameters>
{
    private const string JobIdentifier = "PushNotificationFeedbackAdlTimerJob";
    private readonly IServerMessageBuilder _serverMessageBuilder;
    private readonly IPanelsDataManagerAdl _panelsDataManagerAdl;

    public PushNotificationFeedbackAdlTimerJob(ITimerJobsHandler timerEngineHandler,
        IServiceBrokerCache serviceBrokerCache, IServerMessageBuilder serverMessageBuilder,
        IPanelsDataManagerAdl panelsDataManagerAdl,
        IServerMessagePayloadFactory serverMessagePayloadFactory)
        : base(timerEngineHandler, serviceBrokerCache, serverMessagePayloadFactory, serverMessageBuilder)
    {
        _serverMessageBuilder = serverMessageBuilder;
        _panelsDataManagerAdl = panelsDataManagerAdl;
    }

    [Log]
    protected override bool ExecuteJob()
    {
        // The publisher is disposed when ExecuteJob returns, so every publish below has to finish
        // first; each .Result blocks until its publish completes.
        using var publisher =
            ServiceBrokerCache.GetPublisherProxy("TimerEngine_PushNotificationGroupDispatch");

        // Panel groups are fetched once, before the push-type loop, and reused for every type that
        // uses groups, so each such type gets the same ranges. If no groups come back, those types
        // publish nothing.
        var panelGroups = _panelsDataManagerAdl.GetPanelsGroups(Parameters.PanelsBulkSize);
        foreach (var pushType in Parameters.PushTypes)
        {
            // Elvelio gets one request with no panel range; every other type gets one request per
            // panel group.
            if (!UsePanelGroups(pushType))
            {
                var serverMessagePayload = BuildMessagePayload(pushType);
                var serverMessage = _serverMessageBuilder.Build(serverMessagePayload);
                var publishStatus = publisher.Publish(serverMessage).Result;
            }
            else
            {
                foreach (var panelGroup in panelGroups)
                {
                    // Each group gives its own payload carrying that group's start and end panel
                    // ids; for example, three groups give three messages for one push type.
                    var serverMessagePayload = BuildMessagePayload(pushType, panelGroup);
                    var serverMessage = _serverMessageBuilder.Build(serverMessagePayload);
                    var publishStatus = publisher.Publish(serverMessage).Result;
                }
            }
        }

        return true;
    }

    [Log]
    private bool UsePanelGroups(PushTypes pushType)
    {
        // Only Elvelio skips grouping; any other PushTypes value gets one message per group.
        if (pushType == PushTypes.Elvelio)
        {
            return false;
        }

        return true;
    }

    [Log]
    private IPushNotificationFeedbackServerMessagePayload BuildMessagePayload(PushTypes pushType,
        IPanelListBulkGroup? panelGroup = null)
    {
        // The payload comes from the IoC container rather than being constructed here.
        var messagePayload = IocManager.Instance
            .Resolve<IPushNotificationFeedbackServerMessagePayload>();

        // Without a group, the panel id fields keep whatever the resolved payload holds. This is
        // how the unranged Elvelio request is built.
        if (panelGroup != null)
        {
            messagePayload.StartPanelId = panelGroup.StartPanelId;
            messagePayload.EndPanelId = panelGroup.EndPanelId;
        }

        // Application id and push type are set on every payload, grouped or not.
        messagePayload.ApplicationId = Parameters.ApplicationId;
        messagePayload.PushType = pushType;
        return messagePayload;
    }

    /// <summary>
    /// Always true: the job applies no condition of its own before running.
    /// </summary>
    [Log]
    protected override bool ShouldRun() => true;

    [Log]
    protected override string GetJobIdentifier() => JobIdentifier;
}
