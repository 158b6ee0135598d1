/*
 * Reads and writes hourly step counts for a resident device, tying each stored row to the device's
 * installation row found by panel id, device number and device family. GetResidentHours maps
 * stored rows in a time range into IResidentHourlyStep objects taken from the IoC container.
 * SaveStepCounts updates rows found by id or inserts new ones, and also records when the device's
 * first step count arrived. Each call uses its own database context.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;

#endregion

namespace ElraRa.DataAccess.ADL;

public class ResidentHourlyStepRecordDataAccess : IResidentHourlyStepRecordDataAccess
{
	#region Public  Methods

	public List<IResidentHourlyStep> GetResidentHours(int panelId, DateTime fromDailyHour, DateTime tillDailyHour,
		int deviceNumber, int? deviceFamily)
	{
		using (var ctx = new ADLDbModel.HC_DBEntities())
		{
			var result = new List<IResidentHourlyStep>();
            // The installation row links the step rows to the device; without a match the method
            // returns an empty list.
            var installationTblsRows = ctx.InstallationTbl.FirstOrDefault(row =>
	            row.iCpId == panelId && row.iDevRoomId == deviceNumber &&
	            row.iDeviceFamily == deviceFamily);
            if (installationTblsRows != null)
            {
	            // Both range ends are inclusive, and rows come back in ascending hour order.
	            foreach (var item in ctx.ResidentHourlyStepRecords
		                                .Where(
			                                o =>
					                                o.PanelId == panelId && o.DailyHour <= tillDailyHour &&
					                                o.DailyHour >= fromDailyHour &&
					                                o.DeviceRawId == installationTblsRows.RowId)
		                                .OrderBy(o => o.DailyHour)
		                                .ToList())
                {
	                // A new instance is taken from the container for each row.
	                var itemToResolve = IocManager.Instance.Resolve<IResidentHourlyStep>();
	                itemToResolve.Id = item.Id;
	                itemToResolve.PanelId = item.PanelId;
	                itemToResolve.DailyHour = item.DailyHour;
	                itemToResolve.MinutePartOfHour = item.MinutePartOfHour;
	                itemToResolve.StepCount = item.StepCount;
	                itemToResolve.PanelTime = item.PanelTime;
	                itemToResolve.PanelUTCTime = item.PanelUTCTime;
	                itemToResolve.ServerTime = item.ServerTime;
	                itemToResolve.ServerUTCTime = item.ServerUTCTime;
	                itemToResolve.UpdatedUTC = item.UpdatedUtc;
	                // Device number and family come from the arguments rather than the stored row.
	                itemToResolve.DeviceNumber = deviceNumber;
	                itemToResolve.DeviceFamily = deviceFamily;
	                itemToResolve.DeviceRowId = item.DeviceRawId;
	                result.Add(itemToResolve);
                }
            }


			return result;
		}
	}

	/// <summary>
	///     To save Step Count Records For Resident
	/// </summary>
	/// <param name="records">List of Step Count record</param>
	public void SaveStepCounts(List<IResidentHourlyStep> records)
	{
		using (var ctx = new ADLDbModel.HC_DBEntities())
		{
			// A null or empty list saves nothing.
			if (records != null && records.Any())
			{
				// Panel clock time is used both for the first step time and for update stamps.
				var localTime =
					DateTimeService.Get(DateTimeProviderTypeEnum.Panel).Value;

				//saving db first record time.
				var firstrecord = records.First();
				// The installation row is looked up from the first record only, and new rows from
				// the whole list are linked to it.
				var installationTblsRows = ctx.InstallationTbl.FirstOrDefault(row =>
					row.iCpId == firstrecord.PanelId && row.iDevRoomId == firstrecord.DeviceNumber &&
					row.iDeviceFamily == firstrecord.DeviceFamily);
				// FirstStepCountTime is set only while empty, so later calls keep the first value;
				// it is saved by the same SaveChanges as the step rows.
				if (installationTblsRows != null)
					if (!installationTblsRows.FirstStepCountTime.HasValue)
						installationTblsRows.FirstStepCountTime = localTime;

				foreach (var row in records)
				{
					//To get existing record calculated till now
					var historyRow = ctx.ResidentHourlyStepRecords
						.FirstOrDefault(o => o.Id == row.Id);
					// New rows cannot be linked without an installation row, so they are skipped.
					if (historyRow == null && installationTblsRows == null)
						continue;
					//To Add new Record
					if (historyRow == null)
					{
						// New rows take the installation row id.
						ctx.ResidentHourlyStepRecords.Add(
							new ADLDbModel.ResidentHourlyStepRecords()
							{
								DeviceRawId = installationTblsRows.RowId,
								PanelId = row.PanelId,
								DailyHour = row.DailyHour,
								MinutePartOfHour = row.MinutePartOfHour,
								StepCount = row.StepCount,
								PanelTime = row.PanelTime,
								PanelUTCTime = row.PanelUTCTime,
								ServerTime = row.ServerTime,
								ServerUTCTime = row.ServerUTCTime
							});
					}
					//To update Existing Record Count
					else
					{
						// For an existing row only the minute part, step count and update stamp
						// change; panel, hour and time fields keep their stored values.
						historyRow.MinutePartOfHour = row.MinutePartOfHour;
						historyRow.StepCount = row.StepCount;
						historyRow.UpdatedUtc = localTime;
					}
				}

				// Inserts, updates and the first-step time are committed together in one save.
				ctx.SaveChanges();
			}
		}
	}

	#endregion Public  Methods
}
