/*
 * Publishes a panel activity process's panel groups as broker messages. Groups are fetched by
 * process id and bulk size, and each payload from AnalyzerJobHelper is built into a message and
 * sent with a fixed binding key. ShouldRun gates the job on whether all of the process's jobs are
 * done.
 */
using BL.Maintenance.Timer.Jobs.Base;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.Analyzer;

namespace BL.Maintenance.Timer.Jobs.Analyzer.AnalyzerClusterAdlJob;

public class AnalyzerClusterAdlTimerJob : TimerJobBase<ITimerJobAnalyzerClusterParameters>
{
    private const string JobIdentifier = "AnalyzerClusterAdlTimerJob";
    private const string MessageBindingKey = "AnalyzerClusterAdl";
    private readonly IPanelsDataManagerAdl _panelsDataManager;
    private readonly IServerMessageBuilder _serverMessageBuilder;

    public AnalyzerClusterAdlTimerJob(ITimerJobsHandler timerEngineHandler, IPanelsDataManagerAdl panelsDataManager,
        IServerMessageBuilder serverMessageBuilder, IServiceBrokerCache serviceBrokerCache,
        IServerMessagePayloadFactory serverMessagePayloadFactory) : base(timerEngineHandler, serviceBrokerCache, serverMessagePayloadFactory, serverMessageBuilder)
    {
        _panelsDataManager = panelsDataManager;
        _serverMessageBuilder = serverMessageBuilder;
    }

    protected override bool ExecuteJob()
    {
        // The using declaration disposes the publisher when ExecuteJob exits, including the early
        // false return.
        using var tsPublisher = ServiceBrokerCache.GetPublisherProxy("TimerEngine_AnalyzerJobsService");
        var panelsGroups =
            _panelsDataManager.GetPanelsGroupsForActivityProcess(Parameters.ProcessId, Parameters.PanelsBulkSize);

        // The rollback action does nothing, so messages published before a failure are not
        // reverted by this job.
        SetExecuteRollBackAction(() => { return; });

        foreach (var payload in AnalyzerJobHelper.BuildMessagePayloads(panelsGroups))
        {
            var message = _serverMessageBuilder.Build(payload);
            // Result blocks until publishing finishes, and the first failed response returns
            // false, leaving the remaining payloads unsent.
            if (tsPublisher.Publish(message, [MessageBindingKey]).Result.IsAnyResponseNotSuccess())
                return false;
        }

        return true;
    }

    protected override string GetJobIdentifier()
    {
        return JobIdentifier;
    }

    protected override bool ShouldRun()
    {
        return _panelsDataManager.PanelActivityProcessCheckAllJobsDoneByProcId(Parameters.ProcessId);
    }
}
