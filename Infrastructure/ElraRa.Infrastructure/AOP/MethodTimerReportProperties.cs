/*
 * Lists what a method timer report can contain; its single member is total time.
 */
namespace ElraRa.Infrastructure.AOP
{
    public enum MethodTimerReportProperties
    {
        TotalTime
    }
}
