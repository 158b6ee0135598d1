/*
 * Storage contract behind the timer jobs. It lists the jobs to run and saves job-tagged state
 * items in bulk asynchronously. It also reads analyzer process schedules, runs analyzer batches,
 * loads job parameters, and checks whether a job reached a status within a date window.
 */
using ElraRa.Infrastructure.Interfaces.Timer.Analyzer;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public interface ITimerJobDataAccess
    {
        List<ITimerJobBaseInfo> GetJobsToRun();

        Task SaveJobStateBulk(List<ITimerJobStateItemWithId> items);

        AnalyzerProcessInfo GetAnalyzerProcessInfo(int processId);

        List<IActivityProcessPanelListBulkGroup> AnalyzerJobTryExecute(int processId, string dependentProcesses, int bulkSize);

        /// <summary>
        /// Both loaders constrain their type to an ITimerJobParametersInit descendant, so the
        /// loaded type always exposes Init(Dictionary&lt;string,string&gt;) to fill it from
        /// key-value pairs.
        /// </summary>
        TParametersType LoadParameters<TParametersType>(string jobIdentifier) where TParametersType : ITimerJobParameters;

        TParametersType LoadDynamicParameter<TParametersType>(string jobIdentifier) where TParametersType : ITimerJobDynamicParameters;
        bool HasStatus(string jobId, TimerJobStateStatusType status, DateTime minDate, DateTime maxDate);
    }
}
