/*
 * Returns the PoSA records of a patient's panel that overlap the hour ending at the panel's
 * current local time. The patient id is mapped to a panel id through the user table, records for
 * that panel are filtered by time overlap, and each one is copied into a fresh object resolved
 * from the IoC container. An unknown patient yields an empty list after an error is logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using Microsoft.EntityFrameworkCore;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using System.Transactions;
using ElraRa.Infrastructure.Interfaces.Reports;
using ElraRa.Infrastructure.Entites.TimeZone;
namespace ElraRa.DataAccess.ADLReportDA
{
    public class ReportActivityLevelExpressAdl : IReportActivityLevelExpressAdl
    {
        /// <summary>
        /// Logger tagged with this class and its logical unit; it is used only when no panel is
        /// found.
        /// </summary>
        readonly Logger _logger = new Logger(typeof(ReportActivityLevelExpressAdl), ElraRaLogicalUnit.ReportActivityLevelExpressManagement);

        public List<IPanelPoSABaseDataAdl> GetLastHourActivity(int PatientId, TimeInfo tz)
        {
            try
            {
                // Reads run under ReadUncommitted, so records still being written by other
                // transactions can appear in the result.
                using (var db = new HC_DBEntities())
                using (var scope = new TransactionScope(TransactionScopeOption.Required,
                                              new TransactionOptions { IsolationLevel = IsolationLevel.ReadUncommitted }))
                {
                    var PoSARecordsList = new List<IPanelPoSABaseDataAdl>();
                    // Offset in hours applied to the panel time. The value -1 sets the window
                    // start one hour back, so a panel time of 14:30 gives a window from 13:30 to
                    // 14:30.
                    var startDate = -1;
                    var panel = db.CpUsrTbl.FirstOrDefault(w => w.iUsrId == PatientId);
                    if (panel == null)
                    {
                        _logger.ErrorWithoutException("GetLastHourActivity", "There is no Panel for User/Patient Id: " + PatientId);
                        return PoSARecordsList;
                    }
                    var cpObj = db.CpTbl.FirstOrDefault(o => o.CpId == panel.iCpId);
                    // The window end comes from the caller's TimeInfo rather than the server
                    // clock.
                    var currDate = tz.PanelTime;
                    var currDate_mHour = currDate.AddHours(startDate);
                    // Both window ends are inclusive, so a record that starts or ends exactly on
                    // either boundary is included. A record that starts before the window and ends
                    // after it, or has not ended yet, is included as well.
                    foreach (var poSARec in db.PoSARecords.Where(w => w.CpId == panel.iCpId && ((w.Started >= currDate_mHour && w.Started <= currDate) || (w.Ended <= currDate && w.Ended >= currDate_mHour) || (w.Started <= currDate_mHour && (w.Ended == null || w.Ended >= currDate)))))
                    {
                        var poSARecord = IocManager.Instance.Resolve<IPanelPoSABaseDataAdl>();
                        poSARecord.Id = poSARec.Id;
                        poSARecord.DeviceId = poSARec.DeviceId;
                        poSARecord.Started = poSARec.Started;
                        poSARecord.Ended = poSARec.Ended;
                        // StatusId is cast straight to the enum, so an id with no matching member
                        // still converts and keeps its raw number.
                        poSARecord.Status = (PoSAStatusType)poSARec.StatusId;
                        poSARecord.Sequence = poSARec.Sequence;
                        PoSARecordsList.Add(poSARecord);
                    }
                    return PoSARecordsList;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
