/*
 * Runs three read-only queries against the ADL database, and each method opens its own
 * HC_DBEntities context and disposes it before returning. One looks up a resident's account number
 * through the user-to-panel link table. Another finds a panel's earliest out-of-home record
 * started near a given time and copies it into an IoC-resolved IOutOfHomeRecord. The last lists
 * panels that are neither linked to a user nor deleted, optionally narrowed by service package
 * code names and device types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORRITOR.Zeus.Core.Model.Enums;
using LORRITOR.Bumblebee.Common;
using LORRITOR.Bumblebee.Common.Logging.Aspects;
using LORRITOR.ZEUS.CP.CommonLibrary.Helper;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces.Panel;
using DBEntitiesXS = ElraRa.DataAccess.ADLDbModel.HC_DBEntities;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Enums;

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl: BaseDataAccess, IPanelsDataManagerAdl
    {
        [LogAspect(EventLogHelper.EventSource.WebRUsers)]
        [MeasurementAspect]
        public string GetAccountNumberByResident(int residentId)
        {
            using (var ctx = new DBEntitiesXS())
            {
                // Nothing orders this query, so if the resident is linked to several panels, any
                // one of them may be returned.
                var cp = ctx.CpUsrTbl.Join(ctx.CpTbl, cpusr => cpusr.iCpId, cp => cp.CpId, (cpusr, cp) => new {cpusr, cp})
                    .Where(h => h.cpusr.iUsrId == residentId).Select(h => h.cp)
                    .FirstOrDefault();

                if (cp == null)
                {
                    // An unlinked resident yields an empty string rather than null.
                    return string.Empty;
                }

                return cp.Account;
            }
        }

        [LogAspect(EventLogHelper.EventSource.WebRUsers)]
        [MeasurementAspect]
        public IOutOfHomeRecord GetPanelOutOfHomeRecordWithSameStartTime(int panelId, DateTime startTime,
            int minutesBetween)
        {
          
            // Both bounds are exclusive: with startTime 10:00 and minutesBetween 5, only records
            // started after 9:55 and before 10:05 match, and minutesBetween 0 matches nothing.
            var @from = startTime.AddMinutes(-minutesBetween);
            var to = startTime.AddMinutes(minutesBetween);

            using (var ctx = new DBEntitiesXS())
            {
                // Ordering by Started returns the earliest record in the window, not the one
                // closest to startTime.
                OutOfHomeRecords outOfHomeRecord = ctx.OutOfHomeRecords.Where(o =>
                        o.CpId == panelId && o.Started > from && o.Started < to).OrderBy(o => o.Started)
                    .FirstOrDefault();

                if (outOfHomeRecord != null)
                {
                    var outOfHomeRecordResult =
                        IocManager.Instance.Resolve<IOutOfHomeRecord>();
                    outOfHomeRecordResult.Id = outOfHomeRecord.Id;
                    outOfHomeRecordResult.CpId = outOfHomeRecord.CpId;
                    outOfHomeRecordResult.DeviceId = outOfHomeRecord.DeviceId;
                    outOfHomeRecordResult.Started = outOfHomeRecord.Started;
                    outOfHomeRecordResult.StatusId = (OutOfHomeStatusTypes)outOfHomeRecord.StatusId;
                    outOfHomeRecordResult.Ended = outOfHomeRecord.Ended;

                    // Nullable columns are copied only when set, so an unset value leaves the
                    // resolved instance's default in place.
                    if (outOfHomeRecord.StartedUtc.HasValue)
                    {
                        outOfHomeRecordResult.StartedUtc = outOfHomeRecord.StartedUtc.Value;
                    }

                    if (outOfHomeRecord.Duration.HasValue)
                    {
                        outOfHomeRecordResult.Duration = (float)outOfHomeRecord.Duration.Value;
                    }

                    if (outOfHomeRecord.EndedUtc.HasValue)
                    {
                        outOfHomeRecordResult.EndedUtc = outOfHomeRecord.EndedUtc.Value;
                    }

                    return outOfHomeRecordResult;
                }
                return null;
            }
        }
        
        [LogAspect(EventLogHelper.EventSource.WebRUsers)]
        [MeasurementAspect]
        public List<IFreePanelInfo> GetFreePanels(List<string> panelServicePackages, List<PanelDeviceTypes> panelDeviceTypes)
        {
            var result = new List<IFreePanelInfo>();
            
            using (var ctx = new DBEntitiesXS())
            {
                // The query stays deferred, so the filters added below compose into it and it
                // reaches the database only at Any and the foreach.
                var cpusTbl = ctx.CpTbl.Where(cp => !ctx.CpUsrTbl.Select(o => o.iCpId).Contains(cp.CpId) && !cp.Deleted.HasValue);

                // A null or empty list means no filtering on service packages.
                if (panelServicePackages != null && panelServicePackages.Count > 0)
                {
                   
                    // Maps the requested code names to control-panel service package ids through
                    // the hardware join, and this subquery is also deferred and folded into the
                    // panel query.
                    var controlPanelServicePackageCodes = ctx.ServicePackageHardwares.Join(ctx.ServicePackages,
                        h => h.ServicePackageId,
                        sp => sp.Id,
                        (h, sp) => new {h, sp}).Where(j => panelServicePackages.Contains(j.sp.CodeName)).Select(o => o.h.ControlPanelServicePackageId).Distinct();

                    cpusTbl = cpusTbl.Where(r => controlPanelServicePackageCodes.Contains(r.ControlPanelServicePackageId) );
                }

                // A null or empty list means no filtering on device type.
                if (panelDeviceTypes != null && panelDeviceTypes.Count > 0)
                {
                    // Comparing against the enum cast lets the list contents be matched in the
                    // database query.
                    cpusTbl = cpusTbl.Where(o => panelDeviceTypes.Contains((PanelDeviceTypes)o.DeviceType));
                }

                
                // Any runs its own query before the foreach runs the full query again, and with no
                // match an empty list is returned, never null.
                if (cpusTbl.Any())
                {
                    foreach (var cpTbl in cpusTbl)
                    {
                        var fpi = IocManager.Instance.Resolve<IFreePanelInfo>();
                        FillFromCpTbl(fpi, cpTbl);
                        result.Add(fpi);
                        
                    }
                }
            }

            return result;
        }
    }
}
