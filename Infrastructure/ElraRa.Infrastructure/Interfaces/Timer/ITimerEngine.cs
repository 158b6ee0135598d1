/*
 * Contract for the engine entry point that activates the configured timer jobs.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public interface ITimerEngine
    {
        void ActivateTimerJobs();
    }
}
