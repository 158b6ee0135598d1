/*
 * Runs a timer job that collects panel groups for one activity process and publishes each group as
 * a server message through a publisher proxy. ShouldRun gates it: every job for the process must
 * be reported done, and then the long-term tasks handler must say the execute time has come.
 * ExecuteJob chooses where the groups come from, turns them into payloads, and publishes them in
 * order. It returns false on the first publish that gets an unsuccessful response.
 */
using BL.Maintenance.Timer.Jobs.Base;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.Analyzer;

namespace BL.Maintenance.Timer.Jobs.Analyzer.AnalyzerLongTerm
{
    public class AnalyzerLongTermTasksJob : TimerJobBase<ITimerJobAnalyzerLongTermTasksParameters>
    {
        private readonly IServerMessageBuilder _serverMessageBuilder;
        private readonly IAnalyzerLongTermTasksHandler _analyzerLongTermTasksHandler;
        private readonly IPanelsDataManagerAdl _panelsDataManager;


        public AnalyzerLongTermTasksJob(ITimerJobsHandler timerEngineHandler, IServerMessageBuilder serverMessageBuilder,
            IServiceBrokerCache serviceBrokerCache, IAnalyzerLongTermTasksHandler analyzerLongTermTasksHandler,
            IServerMessagePayloadFactory serverMessagePayloadFactory, IPanelsDataManagerAdl panelsDataManager)
            : base(timerEngineHandler, serviceBrokerCache, serverMessagePayloadFactory, serverMessageBuilder)
        {
            _serverMessageBuilder = serverMessageBuilder;
            _analyzerLongTermTasksHandler = analyzerLongTermTasksHandler;
            _panelsDataManager = panelsDataManager;
        }

        protected override bool ExecuteJob()
        {
            // The proxy is disposed when the block exits, including on the early return of false.
            using (var sender = ServiceBrokerCache.GetPublisherProxy("TimerEngine_AnalyzerLongTermJobsService"))
            {
                // If DependentProcesses is null, empty or whitespace, the groups come straight
                // from the panels data manager; otherwise the handler's TryExecute produces them.
                // Both paths read the bulk size by casting Parameters, which throws
                // InvalidCastException if the parameters object lacks that interface.
                var results =
                    string.IsNullOrWhiteSpace(Parameters.DependentProcesses)
                        ? _panelsDataManager.GetPanelsGroupsForActivityProcess(Parameters.ProcessId,
                            ((IPanleBulkSizeJobParameter)Parameters).PanelsBulkSize)
                        : _analyzerLongTermTasksHandler.TryExecute(Parameters.ProcessId, Parameters.DependentProcesses,
                            ((IPanleBulkSizeJobParameter)Parameters).PanelsBulkSize);
                var messages = AnalyzerJobHelper.BuildMessagePayloads(results);
                foreach (IAnalyzerPanelGroupsServerMessagePayload message in messages)
                {
                    var m = _serverMessageBuilder.Build(message);
                    // Each publish is awaited synchronously before the next, so messages go out
                    // one at a time in order and a rejected publish stops the rest.
                    if (sender.Publish(m).Result.IsAnyResponseNotSuccess())
                        return false;
                }
                // Returns true once every group is sent, including when there were no groups to
                // send.
                return true;
            }
        }

        protected override string GetJobIdentifier()
        {
            return JobName;
        }

        protected override bool ShouldRun()
        {
            // This check runs first, so the execute-time query is made only once all jobs for the
            // process are done.
            if (!_panelsDataManager.PanelActivityProcessCheckAllJobsDoneByProcId(Parameters.ProcessId)) 
                return false;

            return _analyzerLongTermTasksHandler.ShouldRunByExecuteTime(Parameters.ProcessId);
        }
    }
}
