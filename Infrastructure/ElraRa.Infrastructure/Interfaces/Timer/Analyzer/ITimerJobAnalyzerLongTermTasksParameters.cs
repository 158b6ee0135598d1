/*
 * Parameters for the long-term analyzer job: a process id, a string of dependent processes, and
 * the panel bulk size from IPanleBulkSizeJobParameter.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer.Analyzer
{
    public interface ITimerJobAnalyzerLongTermTasksParameters : ITimerJobParameters, IPanleBulkSizeJobParameter
    {
        int ProcessId { get; }

        string DependentProcesses { get; }
    }
}
