/*
 * Builds the name-keyed set of active timer jobs from the rows returned by data access. Each job
 * object is resolved from the IoC container by its class identifier and initialized with its name.
 * Parameter loading is passed straight through to data access.
 */
using System.Collections.Generic;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Timer;

namespace BL.Maintenance.Timer
{
    public class TimerJobsHandler : ITimerJobsHandler
    {
        private readonly ITimerJobDataAccess _timerJobDataAccess;

        public TimerJobsHandler(ITimerJobDataAccess timerJobDataAccess)
        {
            this._timerJobDataAccess = timerJobDataAccess;
        }

        public TParametersType LoadParameters<TParametersType>(string jobIdentifier) where TParametersType : ITimerJobParameters
        {
            return _timerJobDataAccess.LoadParameters<TParametersType>(jobIdentifier);
        }


        private List<ITimerJobBaseInfo> GetJobsToRun()
        {
            return _timerJobDataAccess.GetJobsToRun();
        }


        public Dictionary<string, ITimerJob> GetAllActiveJobsData()
        {
            var dic = new Dictionary<string, ITimerJob>();
            foreach (var timerJob in GetJobsToRun())
            {
                // Rows without a name are skipped, since the name is the dictionary key.
                if (timerJob.Name != null)
                {
                    // Only the first row for a name is kept: rows named A, A and null give one
                    // entry, A.
                    if (!dic.ContainsKey(timerJob.Name))
                    {
                        var job = IocManager.Instance.Resolve<ITimerJob>(timerJob.ClassIdentifier);
                        // Init runs before the job is stored, so every job in the result already
                        // knows its name.
                        job.Init(timerJob.Name);
                        dic.Add(timerJob.Name, job);
                    }
                }
            }
            return dic;
        }
    }
}
