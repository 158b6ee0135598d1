/*
 * Decides whether an analyzer process is due and forwards batch execution for it to the timer job
 * data access layer. A process is due when its stored last run plus its interval in hours is
 * before the current UTC time; TryExecute returns the data layer's groups unchanged.
 */
using PostSharp.Aspects;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.Analyzer;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace BL.Maintenance.Timer;

public class AnalyzerLongTermTasksHandler : IAnalyzerLongTermTasksHandler
{
    private readonly ITimerJobDataAccess _timerJobDataAccess;

    public AnalyzerLongTermTasksHandler(ITimerJobDataAccess timerJobDataAccess)
    {
        _timerJobDataAccess = timerJobDataAccess;
    }

    public bool ShouldRunByExecuteTime(int processId)
    {
        var shouldExecute = false;
        var currentTime = DateTime.UtcNow;

        var activeProcessInfo = _timerJobDataAccess.GetAnalyzerProcessInfo(processId);
        // An unknown process id gives null info, so the process counts as not due.
        if (activeProcessInfo != null)
        {
            if (activeProcessInfo.LastRunUtc.HasValue)
                shouldExecute = activeProcessInfo.LastRunUtc.Value.AddHours(activeProcessInfo.IntervalHours) < currentTime;
            else
                shouldExecute = true;
        }

        return shouldExecute;
    }

    public List<IActivityProcessPanelListBulkGroup> TryExecute(int processId, string dependentProcesses, int bulkSize)
    {
        var input = _timerJobDataAccess.AnalyzerJobTryExecute(processId, dependentProcesses, bulkSize);
        return input;
    }
}
