/*
 * Schedule data for one analyzer process: its run interval in hours and a nullable last UTC run
 * time.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer.Analyzer
{
    public class AnalyzerProcessInfo
    {
        public int IntervalHours { get; set; }

        public DateTime? LastRunUtc { get; set; }
    }
}
