/*
 * Closes out-of-home records for a panel and turns stored-procedure rows into bulk-group work
 * items for activity and job processes. Two private checks look for a record of the panel whose
 * start or end lies strictly within minutesBetween minutes of a given time.
 * GetLastRowAndCloseIfNeeded runs inside a serializable transaction scope and sets a record's end
 * either from a minute offset after its start or from supplied end times. CreateNewRow only builds
 * an unsaved record, and the two group methods map each stored-procedure row onto an item resolved
 * from the IoC container.
 */
using LORRITOR.Zeus.Core.Model;
using LORRITOR.Zeus.Core.Model.Enums;
using ElraRa.DataAccess.ADLDbModel;
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.NH.StoredProcedures;
using ElraRa.Infrastructure;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.DataAccess.StoredProcedures;
using ElraRa.Infrastructure.Logging;
using System.Transactions;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using PostSharp.Aspects;

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {
        /// <summary>
        /// Returns true when any record of the panel started strictly inside the open window around
        /// startTime; for startTime 10:00 and minutesBetween 5 that is after 09:55 and before
        /// 10:05, so a start at exactly 09:55 does not count.
        /// </summary>
        private bool IsOOHHandled(int panelId, DateTime startTime, int minutesBetween)
        {
            using (var context = new HC_DBEntities())
            {
                var from = startTime.AddMinutes(-minutesBetween);
                var to = startTime.AddMinutes(minutesBetween);
                bool isFound = false;

                var record = context.OutOfHomeRecords.Where(o => o.CpId == panelId && o.Started > from && o.Started < to).OrderBy(o => o.Started).FirstOrDefault();
                if (record != null)
                {
                    isFound = true;
                }

                return isFound;
            }
        }

        /// <summary>
        /// Same window test as IsOOHHandled but on Ended, so a record whose Ended is null never
        /// matches; only existence matters, so the ordering does not change the result.
        /// </summary>
        private bool IsBackAtHomeHandled(int panelId, DateTime endTime, int minutesBetween)
        {
            using (var context = new HC_DBEntities())
            {
                var from = endTime.AddMinutes(-minutesBetween);
                var to = endTime.AddMinutes(minutesBetween);
                bool isFound = false;

                var record = context.OutOfHomeRecords.Where(o => o.CpId == panelId && o.Ended > from && o.Ended < to).OrderBy(o => o.Started).FirstOrDefault();
                if (record != null)
                {
                    isFound = true;
                }

                return isFound;
            }
        }
        
        
        /// <summary>
        /// Errors are logged and not rethrown, so callers get no signal of failure; when an
        /// exception occurs, scope.Complete is skipped and the scope's work is rolled back on
        /// dispose.
        /// </summary>
        public void GetLastRowAndCloseIfNeeded(int panelId, bool isRestored, DateTime? endTime, DateTime? endTimeUtc,  int? minutesDelta, bool isOverride, int minutesBetween, int OffsetFromUtc)
        {

            using (var ts = new HC_DBEntities())
            {
                var transactionOpt = new System.Transactions.TransactionOptions();
                transactionOpt.IsolationLevel = System.Transactions.IsolationLevel.Serializable;
                // Required joins an ambient transaction if the caller already has one, otherwise
                // it starts a new serializable one.
                using (var scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Required, transactionOpt))
                {
                    try
                    {
                        // With a delta, the end is derived from the record's own start; without
                        // one, the caller's end times are used as given.
                        if (minutesDelta.HasValue)
                        {
                            var IOutOfHomeRecord = GetPanelLatestOutOfHomeRecord(panelId);
                            if (IOutOfHomeRecord != null)
                            {
                                // Example: StartedUtc 08:00 and delta 30 give EndedUtc 08:30;
                                // OffsetFromUtc 120 then gives Ended 10:30, and if Started is
                                // 10:00 the Duration is 1800 seconds.
                                IOutOfHomeRecord.EndedUtc = IOutOfHomeRecord.StartedUtc.AddMinutes(minutesDelta.Value);
                                IOutOfHomeRecord.Ended = ((DateTime)IOutOfHomeRecord.EndedUtc).AddMinutes(OffsetFromUtc);
                                IOutOfHomeRecord.Duration = (float)(IOutOfHomeRecord.Ended.Value - IOutOfHomeRecord.Started).TotalSeconds;                                
                                IOutOfHomeRecord.StatusId = isRestored ? OutOfHomeStatusTypes.Restored : OutOfHomeStatusTypes.Closed;
                                SavePanelOutOfHome(IOutOfHomeRecord);
                            }
                            else
                            {
                                // Fallback when GetPanelLatestOutOfHomeRecord returns null: the
                                // record from GetPanelLatestOutOfHomeCloseRecord gets its end
                                // adjusted, and its status is left as it is.
                                IOutOfHomeRecord = GetPanelLatestOutOfHomeCloseRecord(panelId);
                                // The end is moved only if the current end differs from start plus
                                // delta by at least one whole minute and by less than
                                // minutesBetween after truncation; with minutesBetween 10, a
                                // 5-minute gap is adjusted, while a 0.5-minute gap truncates to 0
                                // and is left alone.
                                if (IOutOfHomeRecord.EndedUtc - (IOutOfHomeRecord.StartedUtc.AddMinutes(minutesDelta.Value)) is var diff && Math.Abs(diff.Value.TotalMinutes) is var diffAbs && (int)diffAbs < minutesBetween && (int)diffAbs > 0)
                                {
                                    IOutOfHomeRecord.EndedUtc = IOutOfHomeRecord.StartedUtc.AddMinutes(minutesDelta.Value);
                                    IOutOfHomeRecord.Ended = ((DateTime)IOutOfHomeRecord.EndedUtc).AddMinutes(OffsetFromUtc);
                                    IOutOfHomeRecord.Duration = (float)(IOutOfHomeRecord.Ended.Value - IOutOfHomeRecord.Started).TotalSeconds;
                                    SavePanelOutOfHome(IOutOfHomeRecord);
                                }
                            }
                        }
                        else
                        {
                            // endTime must have a value on this path; if some record already ends
                            // within minutesBetween of endTime, nothing is changed.
                            if (!IsBackAtHomeHandled(panelId, endTime.Value, minutesBetween))
                            {
                                var IOutOfHomeRecord = GetPanelLatestOutOfHomeRecord(panelId);
                                if (IOutOfHomeRecord != null)
                                {
                                    // Local and UTC ends are taken from the caller as they are,
                                    // not derived through OffsetFromUtc as in the delta branch.
                                    IOutOfHomeRecord.Ended = endTime;
                                    IOutOfHomeRecord.EndedUtc = endTimeUtc;
                                    IOutOfHomeRecord.Duration = (float)(IOutOfHomeRecord.Ended.Value - IOutOfHomeRecord.Started).TotalSeconds;
                                    IOutOfHomeRecord.StatusId = isRestored ? OutOfHomeStatusTypes.Restored : OutOfHomeStatusTypes.Closed;
                                    SavePanelOutOfHome(IOutOfHomeRecord);
                                }
                            }
                        }
                        // Reached only when every step above succeeded, which commits the changes.
                        scope.Complete();
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e, "GetLastRowAndCloseIfNeeded panelId = ", panelId);
                    }
                }

            }
        }

        /// <summary>
        /// Builds the record in memory only; it is not saved here, and the end fields and duration
        /// stay null unless passed in.
        /// </summary>
        private PanelOutOfHomeRecord CreateNewRow(int panelId, int deviceId, DateTime startTime, DateTime startTimeUtc, OutOfHomeStatusTypes outOfHomeStatus, int? duration = null, DateTime? endTime = null, DateTime? endTimeUTC = null)
        {

            PanelOutOfHomeRecord panelOOH;
            panelOOH = new PanelOutOfHomeRecord
            {
                CpId = panelId,
                DeviceId = deviceId,
                Started = startTime,
                StartedUtc = startTimeUtc,
                StatusId = outOfHomeStatus,
                Ended = endTime,
                EndedUtc = endTimeUTC,
                Duration = duration
            };

            return panelOOH;

        }


        /// <summary>
        /// Produces one item per row of the stored procedure, each a fresh instance resolved from
        /// the IoC container, carrying the panel range and the activity id range of that group.
        /// </summary>
        public List<IActivityProcessPanelListBulkGroup> GetPanelsGroupsForActivityProcess(int processId, int bulk)
        {
            var retVal = new List<IActivityProcessPanelListBulkGroup>();

            foreach (PanelGetPanelIdsGroupForActivityProcessResult result in
                StoredProcedureHelper.PanelGetPanelIdsGroupForActivityProcess(processId, bulk))
            {
                var item = IocManager.Instance.Resolve<IActivityProcessPanelListBulkGroup>();
                item.TaskId = result.Id;
                item.StartPanelId = result.StartPanelId;
                item.EndPanelId = result.EndPanelId;
                item.StartActivityId = result.MinActivityId;
                item.EndActivityId = result.MaxActivityId;
                item.ProcessId = result.ActivityProcessId;
                retVal.Add(item);
            }

            return retVal;
        }

        public List<IPushConfigurationTaskPanelListBulkGroup> GetPanelsGroupsForJobProcess(string processName, int bulk)
        {
            var retVal = new List<IPushConfigurationTaskPanelListBulkGroup>();

            // processName must parse as an integer; a non-numeric name makes int.Parse throw
            // before the stored procedure is called.
            foreach (PanelGetPanelIdsGroupForJobProcessResult result in
                StoredProcedureHelper.PanelGetPanelIdsGroupForJobProcess(int.Parse(processName), bulk))
            {
                var item = IocManager.Instance.Resolve<IPushConfigurationTaskPanelListBulkGroup>();
                item.TaskId = result.Id;
                item.StartPanelId = result.StartPanelId;
                item.EndPanelId = result.EndPanelId;
                // Unlike the activity groups, these items carry no activity id range, only the
                // panel range and process id.
                item.ProcessId = result.ActivityProcessId;
                retVal.Add(item);
            }

            return retVal;
        }

    }
}
