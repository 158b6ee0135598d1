/*
 * Reads and writes panel rows through the HC_DBEntities context. It retires older in-progress
 * push-config sets, fetches and saves out-of-home records, and fetches the newest data-lost
 * period. Each method opens its own short-lived context, so no state is shared between calls and
 * no call order is required. Read methods copy the found entity onto an instance resolved from
 * IocManager and return null when no row matches. Every caught exception is rethrown unchanged.
 */
#region Imports

using LORRITOR.Bumblebee.Common;
using LORRITOR.Zeus.Core.Model.Enums;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;

#endregion

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {
        /// <summary>
        /// Looks up the panel by account. If the panel or any push-config row is missing, nothing
        /// is changed.
        /// </summary>
        public void PanelPushConfigCloseOlderSets(string accountIdentifier)
        {
            try
            {
                using (var context = new HC_DBEntities())
                {
                    var panel = context.CpTbl.FirstOrDefault(o => o.Account == accountIdentifier);
                    if (panel != null)
                    {
                        // PushConfigUpdatePanelTaskTable keys panels by a string iCpId, so the
                        // numeric CpId is turned into text before comparing.
                        var panelId = panel.CpId.ToString();
                        // The row with the highest ConfigSetID counts as the panel's latest set
                        // and is never modified here.
                        var pushconfig = context.PushConfigUpdatePanelTaskTable.Where(o => o.iCpId == panelId).OrderByDescending(o => o.ConfigSetID).FirstOrDefault();
                        if (pushconfig != null)
                        {
                            //first remove those pushes what are not the latest one's and are in progress
                            var pushesWhatAreInProgress = context.PushConfigUpdatePanelTaskTable.Where(o => o.iCpId == panelId && o.ConfigSetID < pushconfig.ConfigSetID && o.State < 4).ToList();
                            // Example: with latest set 13 and older sets 10, 11 and 12 in states
                            // 2, 4 and 1, sets 10 and 12 get state 5 and set 11 is left as it is.
                            foreach (var push in pushesWhatAreInProgress)
                            {
                                push.State = 5;
                            }

                            // Runs even when the list is empty; the context then has no changes to
                            // write.
                            context.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Despite the name, ascending order on Started means the earliest-started open record is
        /// returned. Open means both Ended and Duration are null.
        /// </summary>
        public IOutOfHomeRecord GetPanelLatestOutOfHomeRecord(int panelId)
        {
            try
            {
                using (var entity = new HC_DBEntities())
                {
                    var outOfHome = entity.OutOfHomeRecords
                        .Where(o => o.CpId == panelId && o.Ended == null && o.Duration == null)
                        .OrderBy(o => o.Started)
                        .FirstOrDefault();

                    if (outOfHome != null)
                    {
                        var record = IocManager.Instance.Resolve<IOutOfHomeRecord>();
                        record.Id = outOfHome.Id;
                        record.CpId = outOfHome.CpId;
                        record.DeviceId = outOfHome.DeviceId;
                        record.Started = outOfHome.Started;
                        record.StatusId = (OutOfHomeStatusTypes)outOfHome.StatusId;
                        // StartedUtc is copied only when present; otherwise the resolved instance
                        // keeps its own default.
                        if (outOfHome.StartedUtc.HasValue)
                            record.StartedUtc = outOfHome.StartedUtc.Value;
                        return record;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the panel's record with the greatest Ended value, whether or not it is open.
        /// Where rows with a null Ended rank depends on the database's null ordering.
        /// </summary>
        public IOutOfHomeRecord GetPanelLatestOutOfHomeCloseRecord(int panelId)
        {
            try
            {
                using (var entity = new HC_DBEntities())
                {
                    var record = entity.OutOfHomeRecords
                        .Where(o => o.CpId == panelId)
                        .OrderByDescending(o => o.Ended)
                        .FirstOrDefault();

                    if (record != null)
                    {
                        var returnValue = IocManager.Instance.Resolve<IOutOfHomeRecord>();
                        returnValue.Id = record.Id;
                        returnValue.CpId = record.CpId;
                        returnValue.DeviceId = record.DeviceId;
                        // Unlike the open-record lookup, this also copies Ended and EndedUtc, so
                        // callers can read when the period closed.
                        returnValue.Ended = record.Ended;
                        returnValue.EndedUtc = record.EndedUtc;
                        returnValue.Started = record.Started;
                        returnValue.StatusId = (OutOfHomeStatusTypes)record.StatusId;
                        if (record.StartedUtc.HasValue)
                            returnValue.StartedUtc = record.StartedUtc.Value;
                        return returnValue;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void SavePanelOutOfHome(IOutOfHomeRecord rowData)
        {
            try
            {
                using (var entity = new HC_DBEntities())
                {
                    // A non-null Id means the row already exists and is updated in place. A null
                    // Id inserts a new row.
                    if (rowData.Id != null)
                    {
                        // First throws InvalidOperationException when no row has this Id. CpId and
                        // DeviceId are not overwritten on update.
                        var outOfHome = entity.OutOfHomeRecords.First(o => o.Id == rowData.Id);

                        outOfHome.Duration = rowData.Duration;
                        outOfHome.Ended = rowData.Ended;
                        outOfHome.EndedUtc = rowData.EndedUtc;
                        outOfHome.StatusId = (int)rowData.StatusId;
                        outOfHome.Started = rowData.Started;
                        outOfHome.StartedUtc = rowData.StartedUtc;
                    }
                    else
                    {
                        // Only new rows get CreatedUtc, taken from the UTC date-time provider. The
                        // database assigns the Id, and rowData.Id stays null.
                        entity.OutOfHomeRecords.Add(new OutOfHomeRecords()
                        {
                            CpId = rowData.CpId,
                            DeviceId = rowData.DeviceId,
                            StatusId = (int)rowData.StatusId,
                            Started = rowData.Started,
                            Ended = rowData.Ended,
                            StartedUtc = rowData.StartedUtc,
                            Duration = rowData.Duration,
                            EndedUtc = rowData.EndedUtc,
                            CreatedUtc = DateTimeService.Get(DateTimeProviderTypeEnum.UTC).Value
                        });
                    }
                    entity.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public IDataLostPeriod GetPanelLatestDataLostPeriod(int panelId)
        {
            try
            {
                using (var entity = new HC_DBEntities())
                {
                    // Newest Started wins; rows with equal Started are ordered by the later
                    // CreatedUtc. Example: two periods both starting at 10:00, created at 10:01
                    // and 10:05, return the 10:05 one.
                    var record = entity.DataLostPeriods
                        .Where(o => o.PanelId == panelId)
                        .OrderByDescending(o => o.Started)
                        .ThenByDescending(o => o.CreatedUtc)
                        .FirstOrDefault();

                    if (record != null)
                    {
                        var returnValue = IocManager.Instance.Resolve<IDataLostPeriod>();
                        returnValue.Id = record.Id;
                        returnValue.PanelId = record.PanelId;
                        returnValue.Started = record.Started;
                        returnValue.Ended = record.Ended;
                        // The stored integer RowType is cast straight to DataLostPeriodTypes
                        // without a range check.
                        returnValue.RowType = (DataLostPeriodTypes)record.RowType;
                        returnValue.StartedUtc = record.StartedUtc;
                        returnValue.EndedUtc = record.EndedUtc;
                        return returnValue;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }


}
