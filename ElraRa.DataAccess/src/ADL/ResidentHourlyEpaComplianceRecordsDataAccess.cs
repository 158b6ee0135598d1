/*
 * Stores a device's hourly worn/not-worn readings as merged time intervals, decides when a
 * not-worn interval should raise a compliance alert, and works out how many not-worn hours an
 * account allows before notifying. SaveHourlyEpaComplianceRecords turns hourly readings into
 * intervals by extending an interval, adding one next to it, or adding a new one.
 * IsNonComplianceThresholdPassed reads the latest interval and stamps AlertRaised when it fires.
 * GetComplianceNotificationInHours supplies that threshold from account settings or vendor system
 * parameters. Each method opens its own database context, and timestamps come from the database
 * clock through the states manager.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.States;
using ElraRa.Infrastructure.SystemParameters;
using ResidentEpaComplianceRecords = ElraRa.DataAccess.ADLDbModel.ResidentEpaComplianceRecords;

#endregion

namespace ElraRa.DataAccess.ADL;

public class ResidentHourlyEpaComplianceRecordsDataAccess : IResidentHourlyEpaComplianceRecordsDataAccess
{
    private readonly IStatesDataManager _statesDataManager;
    private readonly ISystemParametersManager _systemParametersManager;

    public ResidentHourlyEpaComplianceRecordsDataAccess(IStatesDataManager statesDataManager)
    {
        // System parameters are taken from the global IoC container, while the states manager is
        // passed in by the caller.
        _systemParametersManager = IocManager.Instance.Resolve<ISystemParametersManager>();
        _statesDataManager = statesDataManager;
    }

    /// <summary>
    /// Builds an interval row and attaches it to the given context; it is written only when the
    /// caller later calls SaveChanges on that context.
    /// </summary>
    private ResidentEpaComplianceRecords AddNewResidentEpaComplianceRecord(HC_DBEntities ctx,int deviceId,DateTime start, DateTime end, bool? worn, DateTime? alertRaised, DateTime createdUtc, DateTime updatedUtc)
    {
        var record
            = new ResidentEpaComplianceRecords
            {
                DeviceId = deviceId,
                Start = start,
                End = end,
                Worn = worn,
                AlertRaised = alertRaised,
                CreatedUtc = createdUtc,
                UpdatedUtc = updatedUtc
            };
        ctx.ResidentEpaComplianceRecords.Add(record);
        return record;
    }

	/// <summary>
	///     To save hourly EPA compliance records for a device
	/// </summary>
	/// <param name="records">List of hourly EPA compliance records</param>
    public void SaveHourlyEpaComplianceRecords(List<IResidentHourlyEpaComplianceRecord> records)
    {
        // One database timestamp is used for every created and updated stamp written in this call.
        var now = _statesDataManager.GetDbTime();
        // Each DailyHour marks the end of a one-hour span, so the search window runs from one hour
        // before the earliest reading to the latest one: readings for 10:00 and 13:00 load
        // intervals touching 09:00 to 13:00. An empty list makes Max throw
        // InvalidOperationException before any database work.
        var endTime = records.Max(o => o.DailyHour);
        var startTime = records.Min(o => o.DailyHour).AddHours(-1);
        // Every record is stored under the device of the first record.
        var deviceId = records.First().DeviceId;

        using (var ctx = new HC_DBEntities())
        {
            // The overlapping intervals are loaded once, and new rows are appended to this list,
            // so later hours in the same call see intervals added by earlier ones.
            var entities = ctx.ResidentEpaComplianceRecords
                .Where(r => r.DeviceId.Equals(deviceId) && r.End >= startTime && r.Start <= endTime)
                .OrderBy(o => o.Start).ToList();

            // Hours are handled in ascending order so an interval can grow one hour at a time.
            foreach (var record in records.OrderBy(o => o.DailyHour))
            {
                var recordStartTime = record.DailyHour.AddHours(-1);

                // An interval is affected when it touches either end of the hour, inclusively, so
                // one ending exactly at the hour's start still counts and adjacent hours join up.
                // The query is deferred and re-reads entities each time it is evaluated.
                var affectedRows =
                    entities.Where(
                        o =>
                            (o.Start <= recordStartTime && o.End >= recordStartTime) ||
                            (o.Start <= record.DailyHour && o.End >= record.DailyHour));

                //A different set of data received then currently available in the database
                if (affectedRows.Count() > 1)
                {
                    // An hour touching two intervals, for example the boundary between a worn and
                    // a not-worn interval, is left unchanged.
                    continue;
                }

                if (!affectedRows.Any())
                {
                    // No interval touches this hour, so a new one-hour interval is created.
                    var newRecord = AddNewResidentEpaComplianceRecord(
                        ctx,record.DeviceId,recordStartTime,record.DailyHour,
                        record.Worn,record.AlertRaised,now,now);

                    // Appended locally so the following hours can extend it.
                    entities.Add(newRecord!);
                    continue;
                }
                var existingEntity = affectedRows.First();
                // Example: a worn interval 10:00 to 12:00 and a worn reading for 13:00 give a
                // start of 12:00, which touches End, so End becomes 13:00.
                if (existingEntity.Worn==record.Worn)
                {
                    // The matching interval lies after this hour, so the interval grows backwards;
                    // if it ends before this hour's end it grows forwards to it; an interval that
                    // already covers the hour is left as it is.
                    if (existingEntity.Start > recordStartTime)
                    {
                        existingEntity.Start = recordStartTime;
                    }
                    else if (existingEntity.End < record.DailyHour)
                    {
                        existingEntity.End = record.DailyHour;
                    }
                    existingEntity.UpdatedUtc = now;
                }
                else
                {
                    ResidentEpaComplianceRecords? newRecord;
                    if (existingEntity.Start <= recordStartTime && existingEntity.End > recordStartTime)
                    {
                        // The hour lies inside an interval of the other state; it is skipped and
                        // nothing is changed for it.
                        continue;
                    }
                    // Example: a worn interval 10:00 to 12:00 and a not-worn reading for 13:00:
                    // 12:00 is not inside it because End is not after 12:00, and Start is not
                    // later, so the else branch adds a not-worn row from 12:00 to 13:00.
                    if (existingEntity.Start > recordStartTime)
                    {
                        // The other-state interval begins after this hour's start, so the new row
                        // fills the gap up to where that interval begins.
                        newRecord = AddNewResidentEpaComplianceRecord(
                            ctx,record.DeviceId,recordStartTime,existingEntity.Start,
                            record.Worn,record.AlertRaised,now,now);
                    }
                    else
                    {
                        newRecord = AddNewResidentEpaComplianceRecord(
                            ctx,record.DeviceId,existingEntity.End,record.DailyHour,
                            record.Worn,record.AlertRaised,now,now);
                    }
                    entities.Add(newRecord!);
                }
            }
            // All additions and changes from this call are committed in one save.
            ctx.SaveChanges();
        }
    }

    public bool IsNonComplianceThresholdPassed(int deviceId, DateTime lastTimeToCheckFrom, int thresholdInHours)
    {
        var dbNow = _statesDataManager.GetDbTime();
        using (var ctx = new HC_DBEntities())
        {
            // Only the interval with the latest End is considered.
            var entity = ctx.ResidentEpaComplianceRecords.Where(o => o.DeviceId == deviceId).OrderByDescending(o => o.End).FirstOrDefault();


            // A null Worn value counts as no finding, so only a not-worn latest interval can raise
            // an alert.
            if (entity == null || entity.Worn == true || entity.Worn == null)
                return false;

            if (entity.Worn == false)
            {
                // First alert: the interval's own length must reach the threshold, e.g. 08:00 to
                // 14:00 with a threshold of 6 gives 6 ≥ 6.
                if (entity.AlertRaised == null && (entity.End.Subtract(entity.Start).TotalHours >= thresholdInHours))
                {
                    // Stamping the database time here makes later calls measure the next alert
                    // from this moment.
                    entity.AlertRaised = dbNow;
                    ctx.SaveChanges();
                    return true;
                }

                // Repeat alert: the interval must have grown by the threshold past the last stamp,
                // e.g. AlertRaised 14:05, End 20:05 and threshold 6 fire again.
                if (entity.AlertRaised != null && (entity.End.Subtract(entity.AlertRaised.Value).TotalHours >= thresholdInHours))
                {
                    entity.AlertRaised = dbNow;
                    ctx.SaveChanges();
                    return true;
                }
            }
            return false;
        }
    }

    public bool GetComplianceNotificationInHours(string panelAccount, out int complianceNotificationInHours)
    {
        // The out value stays 0 on every path that returns false.
        complianceNotificationInHours = 0;
        using (var ctx = new HC_DBEntities())
        {
            var account = ctx.Accounts.FirstOrDefault(o => o.AccountNumber == panelAccount);
            if (account != null)
            {
                // The feature flag is read per vendor, keyed by the vendor id as text.
                _systemParametersManager.GetSystemParameterValueBySpecificCallerIdentifierOrDefault(
                    account.VendorId.ToString(),
                    "EpaParameters",
                    "ComplianceAlertFeatureEnabled",
                    out bool complianceAlertFeatureEnabled);
                // A null account flag counts as enabled; both the account flag and the vendor
                // feature must allow notifications.
                if (((account.ComplianceNotificationEnabled == null) || account.ComplianceNotificationEnabled.Value) &&
                    complianceAlertFeatureEnabled)
                {
                    if (account.ComplianceNotificationInHours == null)
                    {
                        // With no hours set on the account, the vendor parameter supplies them;
                        // the variable is passed by ref starting at 0.
                        _systemParametersManager.GetSystemParameterValueBySpecificCallerIdentifierOrDefault(
                            account.VendorId.ToString(),
                            "EpaParameters",
                            "EpaNotWornDurationTriggerEventInHours",
                            ref complianceNotificationInHours);
                    }
                    else
                    {
                        complianceNotificationInHours = account.ComplianceNotificationInHours.Value;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            // True means notifications are enabled and complianceNotificationInHours holds the
            // configured hours.
            return true;
        }
    }
}
