/*
 * Timer job parameters naming the analyzer process to run and how many panels each bulk holds.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer.Analyzer
{
    public interface ITimerJobAnalyzerClusterParameters : ITimerJobParameters
    {
        int ProcessId { get; }

        int PanelsBulkSize { get; }
    }
}
