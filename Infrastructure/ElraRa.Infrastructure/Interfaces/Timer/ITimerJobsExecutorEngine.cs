/*
 * Contract that runs one job given its identifier and returns a bool result.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public interface ITimerJobsExecutorEngine
    {
        bool ExecuteJob(string messageJobIdentifier);
    }
}
