/*
 * Job-level contract that loads typed parameters by job identifier, as ITimerJobDataAccess does,
 * and returns the active jobs in a string-keyed dictionary.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public interface ITimerJobsHandler
    {
        TParametersType LoadParameters<TParametersType>(string jobIdentifier) where TParametersType : ITimerJobParameters;

        Dictionary<string, ITimerJob> GetAllActiveJobsData();
    }
}
