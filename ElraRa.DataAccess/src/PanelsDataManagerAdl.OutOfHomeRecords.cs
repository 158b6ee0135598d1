/*
 * Reads and writes panel records through the HC_DBEntities context: it copies a CpTbl row into a
 * panel info object, records out-of-home periods, stamps a panel's last activity file time, stores
 * received files by name and loads a panel's activity settings. Each public method opens its own
 * context and saves within it, while out-of-home rows are also saved through SavePanelOutOfHome
 * and looked up through other members of this partial class. UpdateOrCreateOOHRecord runs its
 * out-of-home lookups and saves inside one serializable transaction scope and logs its errors
 * rather than throwing them.
 */
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using LORRITOR.Zeus.Core.Model.Enums;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelInformation;
using ElraRa.Infrastructure.Logging;
using System.Transactions;

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {
        #region private functions

        /// <summary>
        /// Copies identity, version, SIM, sync and communication settings from a CpTbl row onto an
        /// existing panel info object; fields not set here keep their previous values.
        /// </summary>
        private void FillFromCpTbl(IFreePanelInfo panel, CpTbl cp)
        {
            try
            {
                panel.Account = cp.Account;
                panel.PanelDeviceType = (Infrastructure.Enums.PanelDeviceTypes)cp.DeviceType;
                panel.SerialNum = cp.SerialNumber;
                panel.SerialNumCustomer = cp.SerialNumberCustomer;

                // Builds a dotted version from the three software version parts, for example 3, 1
                // and 7 give "3.1.7"; if Version.TryParse rejects the text, such as when one part
                // prints as nothing and yields "3..7", Version becomes an empty string instead.
                string versionString = $"{cp.MajorSoftwareVersion}.{cp.MinorSoftwareVersion}.{cp.MicroSoftwareVersion}";
                panel.Version = Version.TryParse(versionString, out Version result) ? result.ToString() : string.Empty;
                panel.SimNumber = cp.SimNum;
                panel.SupportDeviceSync = cp.SupportDeviceSync;
                // When no communication modules are found for the row, a new instance is resolved
                // from the container, so CommunicationModules is not left null by this method.
                panel.CommunicationModules = this.GetPanelCommunicationModules(cp) ?? IocManager.Instance.Resolve<IPanelConfigurationCommunicationModule>();

                // DTMFCode is only overwritten when the row has a code, so a null code leaves
                // whatever value the panel already had.
                if (cp.iDtmfCode != null)
                {
                    panel.DTMFCode = cp.iDtmfCode.Value.ToString(); 
                }
            }
            catch (Exception) { throw; }
        }
        #endregion //private functions

        #region public functions

        /// <summary>
        /// Merges a batch of out-of-home records: a record whose start matches an existing one
        /// within minutesBetween closes that existing row if it is still open, and any other record
        /// is inserted as a new row.
        /// </summary>
        public void SaveNewPanelOutOfHomeRecords(IOutOfHomeRecord[] records, int minutesBetween)
        {
            try
            {
                using (HC_DBEntities context = new HC_DBEntities())
                {
                    foreach (IOutOfHomeRecord record in records)
                    {
                        // Each incoming record is matched by panel id and start time, with
                        // minutesBetween passed as the window for the match.
                        IOutOfHomeRecord wentOutOfHomeRowRecord = this.GetPanelOutOfHomeRecordWithSameStartTime(record.CpId, record.Started, minutesBetween);

                        if (wentOutOfHomeRowRecord != null)
                        {
                            // An existing row that already has an end time is left untouched, so a
                            // repeated closed record in the batch changes nothing.
                            if (wentOutOfHomeRowRecord.Ended == null)
                            {
                                wentOutOfHomeRowRecord.Ended = record.Ended;
                                wentOutOfHomeRowRecord.EndedUtc = record.EndedUtc;
                                wentOutOfHomeRowRecord.Duration = record.Duration;
                                wentOutOfHomeRowRecord.StatusId = record.StatusId;
                                // The close goes through SavePanelOutOfHome rather than through
                                // this context, so it does not wait for the SaveChanges call
                                // below.
                                this.SavePanelOutOfHome(wentOutOfHomeRowRecord);
                            }
                        }
                        else
                        {
                            // insert the new out of home record
                            context.OutOfHomeRecords.Add(new OutOfHomeRecords
                            {
                                CpId = record.CpId,
                                DeviceId = record.DeviceId,
                                StatusId = (int)record.StatusId,
                                Started = record.Started,
                                Ended = record.Ended,
                                StartedUtc = record.StartedUtc,
                                EndedUtc = record.EndedUtc,
                                Duration = record.Duration,
                                CreatedUtc = DateTimeService.Get(Infrastructure.Interfaces.Helpers.DateTimeProviderTypeEnum.Auto).Value
                            });

                        }
                    }

                    // All new rows added to the context in the loop are written together in this
                    // single save.
                    context.SaveChanges();
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Sets LastActivityFileReceivedUtc on the CpTbl row with the given id; if no row matches,
        /// nothing is written and no error is raised.
        /// </summary>
        public void UpdateLastActivityFileReceivedUtcInCpTbl(int panelId, DateTime date)
        {            
            try
            {
                using (HC_DBEntities context = new HC_DBEntities())
                {
                    CpTbl panel = context.CpTbl.FirstOrDefault(o => o.CpId == panelId);
                    if (panel != null)
                    {
                        panel.LastActivityFileReceivedUtc = date;
                        context.SaveChanges();
                    }
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Stores a file once per file name: if a ProcFilesTbl row with the same name exists, its
        /// id is returned with IsFileExisted true and the new bytes, date, panel and account are
        /// not written.
        /// </summary>
        public IPanelFileSaveResult SavePanelFileDetails(int panelId, string account, string fileName, byte[] byteArray, DateTime createdUtc)
        {
            IPanelFileSaveResult result = IocManager.Instance.Resolve<IPanelFileSaveResult>();
            try
            {
                using (HC_DBEntities context = new HC_DBEntities())
                {
                    var file = context.ProcFilesTbl.FirstOrDefault(o => o.sProcFile == fileName);
                    if (file != null)
                    {
                        result.IsFileExisted = true;
                        result.FileId = file.iProcFileId;
                    }
                    else
                    {
                        // The tracked entry is kept so the key assigned to the new row can be read
                        // after the save.
                        var insertResult = context.ProcFilesTbl.Add(new ProcFilesTbl
                        {
                            sProcFile = fileName,
                            dProcFileDt = createdUtc,
                            PanelId = panelId,
                            PanelAccount = account,
                            ByteContent = byteArray
                        });

                        context.SaveChanges();
                        result.IsFileExisted = false;
                        // iProcFileId is read only after SaveChanges, because that is when the new
                        // row's key is known.
                        result.FileId = insertResult.Entity.iProcFileId;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// Always returns a resolved IPanelData; when no CpTbl row matches the id, the object is
        /// returned without any values copied onto it.
        /// </summary>
        public IPanelData GetPanelDataFromDb(int panelId)
        {
            IPanelData result = null;
            try
            {
                using (HC_DBEntities context = new HC_DBEntities())
                {
                    CpTbl panel = context.CpTbl.FirstOrDefault(x => x.CpId == panelId);
                    IPanelData wsPanel = IocManager.Instance.Resolve<IPanelData>();
                    if (panel != null)
                    {
                        wsPanel.LastActivityFileReceivedUtc = panel.LastActivityFileReceivedUtc;
                        wsPanel.NoActivityReportInterval = panel.NoActivityReportInterval;
                        wsPanel.ActivityReportInterval = panel.ActivityReportInterval;
                        wsPanel.PeriodicTestPeriod = panel.PeriodicTestPeriod;
                        // A null ClearPossibleFallFromSameActivityType in the row is reported as
                        // false.
                        wsPanel.ClearPossibleFallFromSameActivityType = panel.ClearPossibleFallFromSameActivityType == null ? false : panel.ClearPossibleFallFromSameActivityType.Value;

                        // The time zone comes from the first CpUsrTbl row for the panel; without
                        // such a row TimeZoneId is not set.
                        var panelUser = context.CpUsrTbl.FirstOrDefault(x => x.iCpId == panelId);
                        if (panelUser != null)
                        {
                            wsPanel.TimeZoneId = panelUser.TimeZoneId;
                        }
                    }

                    result = wsPanel;
                }
            }
            catch (Exception) { throw; }
            return result;
        }

        /// <summary>
        /// Decides how a new out-of-home start relates to the panel's latest out-of-home record,
        /// using minutesBetween as the threshold. Example with minutesBetween 10 and a latest
        /// record started at 12:30: a start of 12:15 adds a closed record, 12:45 closes the latest
        /// and opens a new one, and 12:25 with isOverride moves the latest start to 12:25.
        /// </summary>
        public void UpdateOrCreateOOHRecord(int panelId, int deviceNumber, DateTime startTimeUtc, DateTime startTime, bool isOverride, 
            int? minutesDelta, int minutesBetween)
        {
            using (HC_DBEntities context = new HC_DBEntities())
            {
                // Serializable isolation keeps the check for an existing record and the following
                // inserts or updates from interleaving with another call for the same period.
                TransactionOptions options = new TransactionOptions { IsolationLevel = IsolationLevel.Serializable };
                using (var scope = new TransactionScope(TransactionScopeOption.Required, options))
                {
                    try
                    {
                        // When IsOOHHandled reports true for this panel, start time and window, no
                        // record is touched and the scope is still completed.
                        if (!IsOOHHandled(panelId, startTime, minutesBetween))
                        {
                            IOutOfHomeRecord latestPanelOutOfHomeRecord = this.GetPanelLatestOutOfHomeRecord(panelId);

                            // no record of this panel in out of home
                            if (latestPanelOutOfHomeRecord == null)
                            {
                                // The first record for a panel is opened with WentOutOfHome status
                                // and no end time or duration.
                                PanelOutOfHomeRecord wentOutOfHomeRecord = this.CreateNewRow(panelId, 0, startTime, startTimeUtc, OutOfHomeStatusTypes.WentOutOfHome, null, null, null);                              
                                this.SavePanelOutOfHome(wentOutOfHomeRecord);
                            }
                            // there is a record of the panel in out of home - in this case: update the panel's next out of home for previous record (Ended, Duration and StatusId)
                            // note: before updating, make sure in case of creating multiple OutOfHome records that the first update should not occur - order is important here!
                            else
                            {
                                // if Started time (retrieved by panel) is greater than WentLastOutOfHome time + X minutes, create a new out of home record (only for new panels)
                                if (((DateTime)latestPanelOutOfHomeRecord.Started).Subtract(startTime).TotalMinutes > minutesBetween)
                                {
                                    // The new start is more than minutesBetween earlier than the
                                    // latest record, so a closed record with zero duration that
                                    // ends at its own start is added, and the latest record is
                                    // left as it is.
                                    PanelOutOfHomeRecord wentOutOfHomeRecored =
                                        this.CreateNewRow(panelId, 0, startTime, startTimeUtc, OutOfHomeStatusTypes.WentBackHomeFromOutOfHome, 0, startTime, startTimeUtc);
                                    this.SavePanelOutOfHome(wentOutOfHomeRecored);
                                }
                                // if out of home was more than X minutes old, close it on the previous time of the latest out of home, and create a new record
                                else if (((DateTime)startTime).Subtract(latestPanelOutOfHomeRecord.Started).TotalMinutes > minutesBetween)
                                {
                                    // The latest record is closed on its own start time with
                                    // duration 0 before a new open record is created for the new
                                    // start.
                                    latestPanelOutOfHomeRecord.Ended = latestPanelOutOfHomeRecord.Started;
                                    latestPanelOutOfHomeRecord.EndedUtc = latestPanelOutOfHomeRecord.StartedUtc;
                                    latestPanelOutOfHomeRecord.Duration = 0;
                                    latestPanelOutOfHomeRecord.StatusId = OutOfHomeStatusTypes.WentBackHomeFromOutOfHome;
                                    this.SavePanelOutOfHome(latestPanelOutOfHomeRecord);

                                   // create a new one, to pop into wh after X minutes
                                    PanelOutOfHomeRecord wentOutOfHomeRecord = this.CreateNewRow(panelId, 0, startTime, startTimeUtc, OutOfHomeStatusTypes.WentOutOfHome, null, null, null);
                                    this.SavePanelOutOfHome(wentOutOfHomeRecord);
                                }
                                else
                                {
                                    // if received time is 1-X minutes earlier than the existing latest out of home record --> override its startTime
                                    if (Math.Abs(((DateTime)latestPanelOutOfHomeRecord.Started).Subtract(startTime).TotalMinutes) < minutesBetween &&
                                            Math.Abs(((DateTime)latestPanelOutOfHomeRecord.Started).Subtract(startTime).TotalMinutes) > 0 &&
                                            isOverride)
                                    {
                                        latestPanelOutOfHomeRecord.Started = startTime;
                                        latestPanelOutOfHomeRecord.StartedUtc = startTimeUtc;

                                        if (latestPanelOutOfHomeRecord.Ended != null)
                                        {
                                            // Duration is kept in seconds; with Ended 12:40 and
                                            // the start moved to 12:25 it becomes 900.
                                            latestPanelOutOfHomeRecord.Duration = (float)((DateTime)latestPanelOutOfHomeRecord.Ended - latestPanelOutOfHomeRecord.Started).TotalSeconds;
                                        }

                                        this.SavePanelOutOfHome(latestPanelOutOfHomeRecord);
                                    }
                                }
                            }
                        }

                        // Completion is reached only when no exception was thrown; otherwise the
                        // scope is disposed without it, so the work it covers is not committed.
                        scope.Complete();
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged with the panel id and not rethrown, so the
                        // caller gets no sign of the failure.
                        this._logger.Error(ex, "UpdateOrCreateOOHRecord panelId = ", panelId);
                    }
                }
            }
        }

        #endregion //public functions
    }
}
