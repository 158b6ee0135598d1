/*
 * Contract that decides whether an analyzer process is due and, when run, returns its panels split
 * into bulk groups of bulkSize.
 */
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.Infrastructure.Interfaces.Timer.Analyzer
{
    public interface IAnalyzerLongTermTasksHandler
    {
        bool ShouldRunByExecuteTime(int processId);

        List<IActivityProcessPanelListBulkGroup> TryExecute(int processId, string dependentProcesses, int bulkSize);
    }
}
