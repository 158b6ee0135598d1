/*
 * Reads timer-job configuration, parameters and recorded state from the HC_DBEntities database,
 * and writes job status. GetJobsToRun turns each enabled timer-job entity into a job info object
 * resolved from IocManager. LoadParameters and LoadDynamicParameter resolve a parameters object by
 * the requested type's name and fill it from the job's parameter group; the non-dynamic kind also
 * gets the job's stored states. SaveJobStateBulk upserts the current status per job and status
 * type and appends history rows, while the analyzer methods read a process's run interval and
 * split its work into bulk groups. Each public method opens and disposes its own context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.NH.Tables;
using ElraRa.DataAccess.StoredProcedures;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.Analyzer;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.DataAccess.TimerJobDA
{
    public class TimerJobDataAccess : ITimerJobDataAccess
    {
        private readonly Logger _logger = new Logger(typeof(TimerJobDataAccess), ElraRaLogicalUnit.TimerService);

        public List<ITimerJobBaseInfo> GetJobsToRun()
        {
            using (HC_DBEntities ctx = new HC_DBEntities())
            {
                // The query is deferred and runs when the foreach enumerates it, inside the using
                // block; it keeps only timer-job entities whose group has an IsEnabled parameter
                // whose value is exactly "1".
                var jobGroups = ctx.ConfigurationEntityTree
                    .Where(x => x.EntityTypeId == (int)Infra.BrokerConfigurationEntityTypes.TimerJob &&
                        x.ConfigurationGroups.ConfigurationGroupParameters
                            .Any(o => o.ParameterId == (int)Infra.BrokerConfigurationParameterTypes.IsEnabled && o.Value == "1"));

                var jobs = new List<ITimerJobBaseInfo>();
                foreach (var jobGroup in jobGroups)
                {
                    var job = IocManager.Instance.Resolve<ITimerJobBaseInfo>();
                    // First throws when a group lacks a ClassIdentifier or Name parameter, so one
                    // incomplete job makes the whole call fail instead of being skipped.
                    job.ClassIdentifier = jobGroup.ConfigurationGroups.ConfigurationGroupParameters
                        .First(o => o.ParameterId == (int)Infra.BrokerConfigurationParameterTypes.ClassIdentifier).Value;
                    job.Name = jobGroup.ConfigurationGroups.ConfigurationGroupParameters
                        .First(o => o.ParameterId == (int)Infra.BrokerConfigurationParameterTypes.Name).Value;
                    jobs.Add(job);
                }

                return jobs;
            }
        }

        public async Task SaveJobStateBulk(List<ITimerJobStateItemWithId> items)
        {
            // An empty list returns without opening a context.
            if (items.Any())
            {
                await using (var ctx = new HC_DBEntities())
                {
                    // The whole status table is loaded once, so each item is matched in memory
                    // rather than by a query per item; the loaded rows are tracked, so changing
                    // UpdatedUtc on one is persisted by the save.
                    var allItems = ctx.ScheduledJobsStatus.ToList();
                    foreach (var item in items)
                    {
                        // Rows match on the pair of JobId and the status name string; rows added
                        // in this loop are not in allItems, so a second item with the same pair in
                        // one batch also takes the insert branch.
                        var existingItem = allItems.FirstOrDefault(o =>
                            o.StatusType == item.StatusType.ToString() && o.JobId == item.JobIdentifier);
                        if (existingItem == null)
                        {
                            var newJsItem = new ScheduledJobsStatus
                            {
                                JobId = item.JobIdentifier,
                                StatusType = item.StatusType.ToString(),
                                UpdatedUtc = item.TimeUtc
                            };

                            ctx.ScheduledJobsStatus.Add(newJsItem);
                        }
                        else
                        {
                            existingItem.UpdatedUtc = item.TimeUtc;
                        }
                    }

                    // A history row is written for every item, whether its status row was inserted
                    // or updated, each with a new Guid as RowId.
                    var itemsToSave = items.Select(o => new ScheduledJobsStatusHistory
                    {
                        JobId = o.JobIdentifier,
                        StatusType = o.StatusType.ToString(),
                        UpdatedUtc = o.TimeUtc,
                        RowId = Guid.NewGuid()
                    });
                    ctx.ScheduledJobsStatusHistory.AddRange(itemsToSave);
                    // One save commits the status inserts, the updates and the history rows
                    // together.
                    await ctx.SaveChangesAsync();
                }
            }
        }

        public AnalyzerProcessInfo GetAnalyzerProcessInfo(int processId)
        {
            using (HC_DBEntities ctx = new HC_DBEntities())
            {
                // The inner join drops a process that has no log row, and the method then returns
                // null; with several log rows FirstOrDefault takes one without any ordering.
                var process = ctx.ActvtProcTbl.Join(ctx.ActvtProcLogTbl, p => p.ActvtProcId, pl => pl.ActvtProcTblId,
                            (p, pl) => new { p, pl })
                    .Where(h => h.p.ActvtProcId == processId)
                    .Select(h => new AnalyzerProcessInfo()
                    {
                        IntervalHours = h.p.iIntrvlUpdate.Value,
                        LastRunUtc = h.pl.LastRunUtc
                    }).FirstOrDefault();
                return process;
            }
        }

        public List<IActivityProcessPanelListBulkGroup> AnalyzerJobTryExecute(int processId, string dependentProcesses, int bulkSize)
        {
            // Each row returned by the stored procedure becomes one bulk group, and bulkSize and
            // dependentProcesses are passed to it unchanged.
            var processes = StoredProcedureHelper.PanelGetPanelIdsGroupForActivityProcessByProcId(processId, dependentProcesses, bulkSize);

            var res = new List<IActivityProcessPanelListBulkGroup>();
            foreach (var process in processes)
            {
                var item = IocManager.Instance.Resolve<IActivityProcessPanelListBulkGroup>();
                item.TaskId = process.Id;
                item.StartPanelId = process.StartPanelId;
                item.EndPanelId = process.EndPanelId;
                item.StartActivityId = process.MinActivityId;
                item.EndActivityId = process.MaxActivityId;
                item.ProcessId = process.ActivityProcessId;

                res.Add(item);
            }

            return res;
        }

        /// <summary>
        /// The resolved object is found by the simple class name of TParametersType, so a
        /// registration must exist under that name, and the cast fails if the instance is not a
        /// TParametersType.
        /// </summary>
        public TParametersType LoadParameters<TParametersType> (string jobIdentifier) where TParametersType : ITimerJobParameters
        {
            var parameters = IocManager.Instance.Resolve<ITimerJobParameters>(typeof(TParametersType).Name);

            using (HC_DBEntities ctx = new HC_DBEntities())
            {
                LoadParameters(ctx, jobIdentifier, parameters);

                // The states are read with the same context after the configured values are set.
                LoadJobState(ctx, jobIdentifier, parameters);

                return (TParametersType)parameters;
            }
        }

        public TParametersType LoadDynamicParameter<TParametersType>(string jobIdentifier) where TParametersType : ITimerJobDynamicParameters
        {
            var parameters = IocManager.Instance.Resolve<ITimerJobDynamicParameters>(typeof(TParametersType).Name);

            using (HC_DBEntities ctx = new HC_DBEntities())
            {
                LoadParameters(ctx, jobIdentifier, parameters);
                return (TParametersType)parameters;
            }
        }

        public bool HasStatus(string jobId, TimerJobStateStatusType status, DateTime minDate, DateTime maxDate)
        {
            using (HC_DBEntities ctx = new HC_DBEntities())
            {
                // Both bounds are inclusive; since SaveJobStateBulk keeps one row per job and
                // status with its latest time, this tells whether that status was last set inside
                // the window.
                return ctx.ScheduledJobsStatus.Any(o => o.JobId == jobId &&
                                                o.StatusType == status.ToString() &&
                                                o.UpdatedUtc >= minDate && o.UpdatedUtc <= maxDate);
            }
        }

        private void LoadParameters(HC_DBEntities ctx, string jobIdentifier, ITimerJobParameters parameters)
        {
            var dict = GetParameters(ctx, jobIdentifier);
            parameters.Init(dict);
        }

        /// <summary>
        /// Same steps as the overload above, needed because the two parameter interfaces are
        /// separate types.
        /// </summary>
        private void LoadParameters(HC_DBEntities ctx, string jobIdentifier, ITimerJobDynamicParameters parameters)
        {
            var dict = GetParameters(ctx, jobIdentifier);
            parameters.Init(dict);
        }

        private Dictionary<string, string> GetParameters(HC_DBEntities ctx, string jobIdentifier)
        {
            // First throws when no parameter entity has a ServiceId equal to jobIdentifier, and
            // ToDictionary throws on two parameters whose titles differ only in case, because keys
            // ignore case.
            return ctx.ConfigurationEntityTree.First(x =>
                    x.EntityTypeId == (int)Infra.BrokerConfigurationEntityTypes.TimerJobParameter && x.ServiceId == jobIdentifier)
                .ConfigurationGroups.ConfigurationGroupParameters
                .ToDictionary(x => x.ConfigurationParameterTypes.Title, x => x.Value, StringComparer.OrdinalIgnoreCase);
        }

        private void LoadJobState(HC_DBEntities ctx, string jobIdentifier, ITimerJobParameters parameters)
        {
            foreach (var scheduledJobsStatus in ctx.ScheduledJobsStatus.Where(o => o.JobId.Equals(jobIdentifier)))
            {
                var item = IocManager.Instance.Resolve<ITimerJobStateItem>();
                // Enum.Parse throws on a stored name that is not a TimerJobStateStatusType member;
                // names written by SaveJobStateBulk through ToString parse back to the same value.
                item.StatusType = (TimerJobStateStatusType)Enum.Parse(typeof(TimerJobStateStatusType), scheduledJobsStatus.StatusType);
                item.TimeUtc = scheduledJobsStatus.UpdatedUtc;
                // States are appended to whatever JosState already holds.
                parameters.JosState.Add(item);
            }
        }
    }
}
