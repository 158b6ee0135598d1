/*
 * Records processing progress for panels and their jobs. It stamps each installation of one panel
 * with the latest raw activity time found in a batch table. It lists panel ids in an inclusive id
 * range, optionally keeping only panels with activities in an activity id range. It also marks,
 * deletes or checks processing jobs keyed by process id and task id. Each method opens and
 * disposes its own HC_DBEntities context, so calls share no state; job completion and the all-done
 * check go through StoredProcedureHelper instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ElraRa.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces.Panel;
using System.Transactions;
using System.Linq.Expressions;
using LinqKit;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.StoredProcedures;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Logging;

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {
        public void UpdateRawActivitiesLastLocation(int CpId, DataTable dt)
        {
            int cpId = CpId;
            List<ElraRa.DataAccess.ADLDbModel.InstallationTbl> devices = null;

            // Groups rows by DevId, counting a null DevId as device 0, and takes the local and UTC
            // maxima separately, so they may come from different rows; e.g. device 5 rows at 10:00
            // and 11:00 give DTime 11:00.
            var eventRows = dt.AsEnumerable()
                .GroupBy(r => new { DeviceId = r.Field<int?>("DevId") ?? 0 })
                .Select(gr => new
                {
                    DeviceId = gr.Key.DeviceId,
                    DTime = gr.Max(r => r.Field<DateTime>("ActivityTime")),
                    DTimeUtc = gr.Max(r => r.Field<DateTime>("ActivityTimeUTC"))
                });
            using (var ADLEntities = new HC_DBEntities())
            {
                // Installations of the panel are read under ReadUncommitted inside the scope; the
                // changes and the save below happen after the scope is disposed.
                using (var transactionScope = new TransactionScope(TransactionScopeOption.Required,
                                      new TransactionOptions
                                      {
                                          IsolationLevel = System.Transactions.IsolationLevel.ReadUncommitted
                                      }))
                {
                    devices = ADLEntities.InstallationTbl.Where(o => o.iCpId == cpId)
                        .ToList();
                }

                foreach (var device in devices)
                {
                    // eventRows is a deferred query, so this lookup re-runs the grouping over dt
                    // for each device; a device with no rows in dt gets null and is left alone.
                    var agg = eventRows.FirstOrDefault(o => o.DeviceId == device.iInstallationId);
                    // Only moves the stamp forward: it is set when none is stored or the batch
                    // time is later, so an equal or earlier time changes neither field.
                    if (agg != null && (!device.LastRawActivity.HasValue || agg.DTime > device.LastRawActivity))
                    {
                        device.LastRawActivity = agg.DTime;
                        device.LastRawActivityUTCTime = agg.DTimeUtc;

                    }
                }
                // One save writes every installation changed above; if none changed, nothing is
                // written.
                ADLEntities.SaveChanges();
            }
        }

        public IEnumerable<int> GetPanelIdsList(int minId, int maxId)
        {
            IEnumerable<int> devices;
            using (var ADLEntities = new HC_DBEntities())
            {
                // Keeps panels with CpId from minId to maxId inclusive and service package id 7;
                // ToList runs the query before the context is disposed.
                devices = ADLEntities.CpTbl
                    .Where(o => o.CpId >= minId && o.CpId <= maxId && o.ControlPanelServicePackageId == 7).Select(o => o.CpId).ToList();
            }
            return devices;
        }
        public IEnumerable<int> GetPanelIdsListByActivitiesRange(int minPanelId, int maxPanelId, int minActivityId, int maxActivityId)
        {
            IEnumerable<int> devices;
            using (var ADLEntities = new HC_DBEntities())
            {
                // The inner join keeps only panels with at least one activity in the inclusive
                // activity range, and Distinct reduces a panel with many matching activities to
                // one id.
                devices = ADLEntities.CpTbl.Join(ADLEntities.ActvtTbl,
                   cp => cp.CpId,
                   actvt => actvt.CpId,
                   (cp, actvt) => new { cp, actvt })
                   .Where(cp_actvt => cp_actvt.cp.CpId >= minPanelId
                    && cp_actvt.cp.CpId <= maxPanelId
                    && cp_actvt.actvt.ActvtId >= minActivityId
                    && cp_actvt.actvt.ActvtId <= maxActivityId
                    && cp_actvt.cp.ControlPanelServicePackageId == 7)
               .Select(cp_actvt => cp_actvt.cp.CpId)
               .Distinct().ToList();
            }
            return devices;
        }

        public void UpdatePanelActivityProcessJobFinished(int processId, Guid taskId)
        {
            var jobMaxActivityId = StoredProcedureHelper.PanelActivityProcessFinished(processId, taskId);

            // Only a return value of 2 is acted on, by logging a warning; no other value is
            // checked and nothing is thrown.
            if (jobMaxActivityId is 2)
            {

                _logger.Warn($"actvtprocmaxid value is null at - process id : {processId} , Task id:{taskId}");
            }
        }

        public void UpdatePanelActivityProcessJobStarted(int processId, Guid taskId)
        {
            using (var ADLEntities = new HC_DBEntities())
            {
                // The job must match both task id and process id; when none matches, nothing is
                // saved.
                var job = ADLEntities.ActivityProcessJobs.FirstOrDefault(o =>
                    o.Id == taskId && o.ActivityProcessId == processId);
                if (job != null)
                {
                    // The start time comes from the Cloud time provider, not from the local clock.
                    job.Started = DateTimeService.Get(DateTimeProviderTypeEnum.Cloud).Value;
                    ADLEntities.SaveChanges();
                }
            }
        }

        public void DeletePanelActivityProcessJob(int processId, Guid taskId)
        {
            using (var ADLEntities = new HC_DBEntities())
            {
                var job = ADLEntities.ActivityProcessJobs.FirstOrDefault(o =>
                    o.Id == taskId && o.ActivityProcessId == processId);
                if (job != null)
                {
                    // A job that is not found is skipped silently, so deleting twice does no harm.
                    ADLEntities.ActivityProcessJobs.Remove(job);
                    ADLEntities.SaveChanges();
                }
            }
        }

        public bool PanelActivityProcessCheckAllJobsDone(string processName)
        {
            // Answers directly from the stored procedure helper for the named process.
            return StoredProcedureHelper.PanelActivityProcessCheckAllJobsDone(processName);
        }


    }

}
