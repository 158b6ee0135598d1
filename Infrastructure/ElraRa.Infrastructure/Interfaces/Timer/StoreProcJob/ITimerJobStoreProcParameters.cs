/*
 * Parameters for a job that runs the stored procedure named by StoreProcName.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer.StoreProcJob
{
    public interface ITimerJobStoreProcParameters : ITimerJobParameters
    {
        string StoreProcName { get; }
    }
}
