/*
 * Reads and writes PoSA records through the HC_DBEntities context and turns stored procedure
 * results into activity index reports. Each result object is created by resolving its interface
 * from IocManager.Instance and then filled field by field, so the concrete types come from the
 * container's registrations. Both report methods first pass their optional dates through
 * CheckDates, which clamps them to the current UTC time and fills in any missing end of the range,
 * so the later .Value reads find a date. UpsertPoSA commits all inserts and updates of one call
 * with a single SaveChanges.
 */
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElraRa.DataAccess;

public class PanelsPoSADataManagerAdl:IPanelsPoSADataManagerAdl
{
    /// <summary>
    /// Get PoSA records for specific Patient with specific sequences
    /// </summary>
    /// <param name="CpId"></param>
    /// <param name="sequences"></param>
    /// <returns></returns>
        public List<IPanelPoSABaseDataAdl> GetLastOpenPoSA(int CpId, int[] sequences)
        {
            try
            {
                using (var context = new HC_DBEntities())
                {
                    var posas = new List<IPanelPoSABaseDataAdl>();
                    // Only rows matching both the CpId and one of the given sequence numbers are
                    // returned, so an empty sequences array yields an empty list. The filter runs
                    // as part of the database query.
                    foreach (var item in context.PoSARecords.Where(
                                w => w.CpId == CpId && sequences.Contains(w.Sequence)))
                    {
                        var posa = IocManager.Instance.Resolve<IPanelPoSABaseDataAdl>();
                        posa.Id = item.Id;
                        posa.DeviceId = item.DeviceId;
                        posa.Started = item.Started;
                        posa.Ended = item.Ended;
                        // StatusId is cast straight to PoSAStatusType, so the numbers stored in
                        // the table must match the enum's values.
                        posa.Status = (Infrastructure.Enums.PoSAStatusType)item.StatusId;
                        posa.Sequence = item.Sequence;
                        // A null Duration in the table is reported as 0.
                        posa.Duration = item.Duration ?? 0;
                        posas.Add(posa);
                    }
                    return posas;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Insert a new Record when it has no Id | update the existing Record otherwise
        /// </summary>
        /// <param name="calculatedPoSAs"></param>
        public void UpsertPoSA(List<IPanelPoSABaseDataAdl> calculatedPoSAs)
        {
            try
            {
                using (var context = new HC_DBEntities())
                {
                    // One query loads every existing record whose Id appears in the input, so the
                    // updates below work on entities the context already tracks instead of needing
                    // one lookup per item.
                    var ids = calculatedPoSAs.Select(s => s.Id).ToArray();
                    var result = context.PoSARecords.Where(w => ids.Contains(w.Id )).ToList();
                    foreach (var posa in calculatedPoSAs)
                    {
                        // Items with no Id become new rows. The generated Id is not written back
                        // to the input item, which keeps its null Id.
                        if (!posa.Id.HasValue)
                        {
                            context.PoSARecords.Add(new PoSARecords() {
                                CpId = posa.CpId,
                                DeviceId = posa.DeviceId,
                                Duration = posa.Duration,
                                Started = posa.Started,
                                Ended = posa.Ended,
                                StatusId = (int)posa.Status,
                                ActivityTypeId = (int)posa.ActivityType,
                                Sequence = posa.Sequence });
                        }
                        else
                        {
                            // On update only Started, Ended, ActivityTypeId, Duration and StatusId
                            // change; CpId, DeviceId and Sequence keep their stored values.
                            var pr = result.FirstOrDefault(w => w.Id == posa.Id.Value);
                            pr.Ended = posa.Ended;
                            pr.Started = posa.Started;
                            pr.ActivityTypeId = (int)posa.ActivityType;
                            pr.Duration = posa.Duration;
                            pr.StatusId = (int)posa.Status;
                        }
                    }
                    // Until this call the changes exist only in the context, so nothing is written
                    // if an exception occurs earlier in the loop.
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds one IActivityIndexItem per row returned by ReportFamilyActivityIndexData, using
        /// CheckDates' default range of 7 days.
        /// </summary>
        public IActivityIndexContainer GetActivityIndexReport(int patientId, DateTime? startTime, DateTime? endTime, Infrastructure.Enums.ActvtTypes? deviceId)
        {
            try
            {
                using (var context = new HC_DBEntities())
                {
                    var result = IocManager.Instance.Resolve<IActivityIndexContainer>();

                    // After this call both dates hold values, which the .Value reads below depend
                    // on. With neither date given, the range is the last 7 days up to the current
                    // UTC time.
                    CheckDates(ref startTime, ref endTime);

                    var q = StoredProcedures.StoredProcedureHelper.ReportFamilyActivityIndexData(
                        patientId, 
                        startTime.Value, 
                        endTime.Value,
                        deviceId.HasValue ? (int?)deviceId.Value : null
                    );
                    foreach (var item in q)
                    {
                        var activityIndex = IocManager.Instance.Resolve<IActivityIndexItem>();
                        activityIndex.Date = item.IndexDay;
                        // First and last activity times become 24-hour "HH:mm" strings, or an
                        // empty string when the procedure returns no time for that day.
                        activityIndex.FirstActivity = item.MinActivty == null ? "" : item.MinActivty.Value.ToString("HH:mm");
                        activityIndex.LastActivity = item.MaxActivty == null ? "" : item.MaxActivty.Value.ToString("HH:mm");
                        // Missing room counts become 0.
                        activityIndex.Restroom = item.RestroomCount ?? 0;
                        activityIndex.Bathroom = item.BathroomCount ?? 0;
                        activityIndex.DiningRoom = item.DiningRoomCount ?? 0;
                        activityIndex.Bedroom = item.bedroomCount ?? 0;
                        activityIndex.LivingRoom = item.LivingRoomCount ?? 0;
                        activityIndex.OtherRoom = item.OtherRoomCount ?? 0;
                        activityIndex.OutOfHome = item.OutOfHomeCount ?? 0;
                        result.ActivityIndexData.Add(activityIndex);
                    }            
                    return result;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Groups the per-device rows of ReportDeviceActivityIndexData into one
        /// IDeviceActivityIndexItem per day, with the default range widened to 30 days.
        /// </summary>
        public IDeviceIndexContainer GetDeviceActivityIndexReport(int patientId, DateTime? startTime, DateTime? endTime)
        {
            try
            {
                var result = IocManager.Instance.Resolve<IDeviceIndexContainer>();

                CheckDates(ref startTime, ref endTime,30);

                var q = StoredProcedures.StoredProcedureHelper.ReportDeviceActivityIndexData(
                   patientId,
                   startTime.Value,
                   endTime.Value
               );
                // day starts at DateTime.MinValue so that the first row opens a new day item.
                var day = DateTime.MinValue;
                IDeviceActivityIndexItem deviceActivityIndexItem = null;
                foreach (var item in q)
                {
                    // A new day item starts whenever IndexDay differs from the previous row's day,
                    // so each day's rows must arrive next to each other or that day yields several
                    // items. For example, rows (day 1, device A, 3), (day 1, device B, 2), (day 2,
                    // device A, 4) give two day items with Index 5 and 4.
                    if (day != item.IndexDay.Value)
                    {
                        deviceActivityIndexItem = IocManager.Instance.Resolve<IDeviceActivityIndexItem>();
                        result.ActivityIndexData.Add(deviceActivityIndexItem);
                        deviceActivityIndexItem.Index = 0;
                        day = deviceActivityIndexItem.Date = item.IndexDay.Value;
                    }
                    var devDayActivityIndex = IocManager.Instance.Resolve<IDeviceIndexItem>();
                    devDayActivityIndex.Index = item.IndexCount.Value;
                    devDayActivityIndex.DeviceId = item.DeviceId;
                    // Surrounding whitespace is removed from the label.
                    devDayActivityIndex.DeviceLabel = item.DeviceLabel.Trim();
                    devDayActivityIndex.ActivityType = (Infrastructure.Enums.ActivityType)item.ActivityTypeId;
                    // The day's Index is the sum of its devices' IndexCount values, starting from
                    // the 0 set when the day item was created.
                    deviceActivityIndexItem.Index += devDayActivityIndex.Index;
                    deviceActivityIndexItem.DevicesIndexData.Add(devDayActivityIndex);
                }
                return result;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    
        /// <summary>
        /// Normalises an optional date range in place; interval is the default range length in
        /// days.
        /// </summary>
        private void CheckDates(ref DateTime? startTime, ref DateTime? endTime, int interval = 7)
        {
            try
            {
                //max date
                var now = DateTime.UtcNow;

                // Future dates are clamped to the current UTC time before any missing date is
                // filled in, so a start derived from endTime never lies past now.
                if (startTime.HasValue && startTime.Value > now) startTime = now;
                if (endTime.HasValue && endTime.Value > now) endTime = now;

                //end = now, start = interval days before
                if (!startTime.HasValue && !endTime.HasValue)
                {
                    endTime = now;
                    startTime = endTime.Value.AddDays(-interval);
                }

                //start = interval days before end
                if (!startTime.HasValue)
                {
                    // For example, with interval 7 and only endTime given, startTime becomes
                    // endTime minus 7 days.
                    startTime = endTime.Value.AddDays(-interval);                    
                }

                if (!endTime.HasValue)
                {                    
                    // A filled-in end is capped at now. With interval 7 and startTime three days
                    // ago, startTime plus 7 days lies four days ahead, so endTime becomes now.
                    var td = startTime.Value.AddDays(interval);
                    endTime = td > now ? now : td;                    
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        
}
