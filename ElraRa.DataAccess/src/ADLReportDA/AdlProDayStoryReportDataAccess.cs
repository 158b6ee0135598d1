/*
 * Reads a panel's activity-report data through HC_DBEntities queries and StoredProcedureHelper
 * calls, and turns each row into interface objects resolved from IocManager. Query methods first
 * project raw rows into the private *Selected classes, then hand them to the Parse methods. Those
 * methods copy the fields, pass most timestamps through RemoveMilliseconds and map a device id to
 * an ActvtTypes value and its logical activity. Every method that opens a context does so in a
 * using block, so the context is disposed before the result is returned.
 */
using ADLResources;
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.NH.StoredProcedures;
using ElraRa.DataAccess.StoredProcedures;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Extenders;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Reports.ADLProDayStory;

namespace ElraRa.DataAccess.ADLReportDA
{
	public partial class AdlProDayStoryReportDataAccess : IAdlProDayStoryReportDataAccess
	{
		/// <summary>
		/// Looks up the panel a patient belongs to through the patient's CpUsrTbl row, and returns
		/// -1 rather than throwing when the patient has no row.
		/// </summary>
		public int GetPanelIdByPatientId(int patientId)
		{
			using (var ctx = new HC_DBEntities())
			{
				var user = ctx.CpUsrTbl.FirstOrDefault(o => o.iUsrId == patientId);
				if (user == null)
				{
					return -1;
				}
				return user.iCpId;
			}
		}

		public string GetPanelAccountByPatientId(int patientId)
		{
			using (var ctx = new HC_DBEntities())
			{
				// Joins the patient's CpUsrTbl row to its CpTbl panel row and takes the panel's
				// Account; with no matching row, FirstOrDefault yields null.
				var res = ctx.CpUsrTbl.Join(ctx.CpTbl, (cpusr => cpusr.iCpId), (cp => cp.CpId), (cpusr, cp) => new { cpusr = cpusr, cp = cp }).Where(h => h.cpusr.iUsrId == patientId).Select(h => h.cp.Account).FirstOrDefault();

				return res;
			}
		}

		public IEventData GetLatestActivityForPanelFromDate(int panelId, DateTime fromDate)
		{
			// Only the first row the procedure returns is used; DateTime.Value and
			// iDevRoomId.Value throw InvalidOperationException if that row has a null in either
			// column.
			var res = StoredProcedureHelper.ActivityReportGetLatestActivityFromDate(panelId, fromDate)
				.Select(x => new EventDataSelected { ActvtId = x.ActvtId, ActvtDevId = x.ActvtDevId, DateTime = x.DateTime.Value, EndTime = x.EndTime, iDevRoomId = x.iDevRoomId.Value, sLabel = x.sLabel, UnknownLocationThreshold = x.UnknownLocationThreshold })
				.FirstOrDefault();

			// An empty procedure result gives null to the caller instead of an empty event.
			if (res != null)
			{
				return this.ParseEventData(res);
			}
			return null;
		}

		public IEventData GetLatestActivityForPanelTillDate(int panelId, DateTime tillDate)
		{
			// Same projection and null handling as GetLatestActivityForPanelFromDate, but the
			// stored procedure searches up to tillDate instead of from fromDate.
			var res = StoredProcedureHelper.ActivityReportGetLatestActivityTillDate(panelId, tillDate)
				.Select(x => new EventDataSelected { ActvtId = x.ActvtId, ActvtDevId = x.ActvtDevId, DateTime = x.DateTime.Value, EndTime = x.EndTime, iDevRoomId = x.iDevRoomId.Value, sLabel = x.sLabel, UnknownLocationThreshold = x.UnknownLocationThreshold })
				.FirstOrDefault();

			if (res != null)
			{
				return this.ParseEventData(res);
			}
			return null;
		}

		public bool CheckForCombinedClusterInPanel(int panelId, DateTime reportFromDate, DateTime reportTillDate)
		{

			using (var ctx = new HC_DBEntities())
			{
				// The && short-circuits, so the combined-action stored procedure runs only when
				// the settings check on this context returns true.
				return this.CheckHasCombinedSettings(panelId, ctx) && this.CheckHasCombinedAction(panelId, reportFromDate, reportTillDate);
			}
		}
		private bool CheckHasCombinedAction(int panelId, DateTime reportFromDate, DateTime reportTillDate)
		{
			return StoredProcedureHelper.ActivityReportCheckHasCombinedAction(panelId, reportFromDate, reportTillDate);

		}
		public IActivityDeviceLogicConfigurationCollection GetDeviceConfigurationForPanel(int panelId)
		{
			using (var ctx = new HC_DBEntities())
			{
				var res = IocManager.Instance.Resolve<IActivityDeviceLogicConfigurationCollection>();

				// For each logic row, a correlated subquery takes the first CpUsrTbl row of the
				// panel, and the logic row is kept only when its iSetId equals that user's
				// ActvtLogicTbl_iSetId, so only the panel's assigned logic set is returned.
				var results = ctx.ActvtLogicTbl.Select(x => new { x = x, usr = ctx.CpUsrTbl.Where(o => o.iCpId == panelId).FirstOrDefault() }).Where(y => y.x.iSetId == y.usr.ActvtLogicTbl_iSetId).Select(y => y.x).ToArray();

				if (results.Any())
				{
					foreach (var result in results)
					{
						var configuration = IocManager.Instance.Resolve<IActivityDeviceLogicConfiguration>();
						// iDevId and iSpan must be non-null here, because .Value on a null throws;
						// a missing iMinDuration instead becomes 0.
						configuration.DeviceId = result.iDevId.Value;
						configuration.ISpan = result.iSpan.Value;
						configuration.LowHeurisitcVolume = result.iActvtVolHeuristicLow;
						configuration.MidHeurisitcVolume = result.iActvtVolHeuristicMid;
						configuration.MinimalDuration = result.iMinDuration.HasValue ? result.iMinDuration.Value : 0;
						res.Add(configuration);
					}
				}
				return res;
			}
		}

		public IPanelCombinedInstalltionCollection GetPanelCombinedRooms(int panelId)
		{
			using (var ctx = new HC_DBEntities())
			{
				var res = IocManager.Instance.Resolve<IPanelCombinedInstalltionCollection>();

				// Each installation is paired with the installation named by its iDevRelated. Rows
				// in device group 20 on this panel that have a related id become a pair: the row's
				// own room is the bathroom, and the related row's room is the restroom.
				var results = ctx.InstallationTbl
					.Select(room1 => new
					{
						room1 = room1,
						room2 = ctx.InstallationTbl.Where(o => o.iInstallationId == room1.iDevRelated).FirstOrDefault()
					})
					.Where(h => h.room1.iAssociatedDevGroup == 20
					 && h.room1.iCpId == panelId
					 && h.room1.iDevRelated != null
					).Select(h => new { BathroomId = h.room1.iDevRoomId.Value, RestroomId = h.room2.iDevRoomId.Value })
					.ToArray();

				if (results.Any())
				{
					foreach (var r in results)
					{
						var installation = IocManager.Instance.Resolve<IPanelCombinedInstalltion>();
						installation.BathroomRoomId = r.BathroomId;
						installation.RestroomRoomId = r.RestroomId;
						res.Add(installation);
					}
				}
				return res;
			}
		}

		public IDailyReportActivityCollection GetReportActivities(int panelId, DateTime reportFromDate, DateTime reportTillDate)
		{
			var res = IocManager.Instance.Resolve<IDailyReportActivityCollection>();
			// Both timestamps lose their milliseconds; a null EndTime stays null, which marks an
			// activity that has not ended.
			var helperRes = StoredProcedureHelper.ActivityReportGetActivities(panelId, reportFromDate, reportTillDate)
				.Select(x => new EventDataSelected
				{
					ActvtId = x.ActvtId,
					ActvtDevId = x.ActvtDevId,
					DateTime = x.DateTime.Value.RemoveMilliseconds(),
					EndTime = x.EndTime == null ? default(DateTime?) : x.EndTime.Value.RemoveMilliseconds(),
					iDevRoomId = x.iDevRoomId.Value,
					sLabel = x.sLabel,
					UnknownLocationThreshold = x.UnknownLocationThreshold
				});

			foreach (EventDataSelected r in helperRes)
			{
				res.Add(this.ParseEventData(r));
			}

			return res;
		}
		public IDailyReportClusterCollection GetReportClusters(int patientId, int panelId, DateTime reportFromDate, DateTime reportTillDate, IEnumerable<ActvtTypes> deviceTypeFilter)
		{
			using (var ctx = new HC_DBEntities())
			{
				var res = IocManager.Instance.Resolve<IDailyReportClusterCollection>();
				// Each filter value is written as its enum hash code, which for an int-based enum
				// is its numeric value, joined by commas; a null filter passes null, while an
				// empty one passes an empty string.
				var filter = deviceTypeFilter == null ? null : string.Join(",", deviceTypeFilter.Select(o => o.GetHashCode()));
				// This helper takes the panel id before the patient id, the reverse of
				// ActivityReportGetUnknownClusters below.
				var dbResult = StoredProcedureHelper.ActivityReportGetClusters(panelId, patientId, reportFromDate, reportTillDate, filter)
					.Select(o => new ClusterDataSelected
					{
						ActvtId = (int)o.ActvtId.Value,
						ActvtDevId = o.ActvtDevId.Value,
						DateTime = o.DateTime.Value.RemoveMilliseconds(),
						EndTime = o.EndTime == null ? default(DateTime?) : o.EndTime.Value.RemoveMilliseconds(),
						iDevRoomId = o.iDevRoomId.Value,
						MinmumDurationMinute = o.iMinDuration,
						sLabel = o.sLabel,
						ISpan = o.iSpan,
						AssociationId = o.AssociationId

					})
				.ToArray();

				if (dbResult.Any())
				{
					foreach (var r in dbResult)
					{
						res.Add(this.ParseClusterData(r));
					}
				}
				return res;
			}
		}

		public IDailyReportUnknownClusterCollection GetReportUnknownClusters(int patientId, int panelId, DateTime reportFromDate, DateTime reportTillDate)
		{
			var res = IocManager.Instance.Resolve<IDailyReportUnknownClusterCollection>();
			// StartTime, EndTime, PreviousDeviceId and PreviousRoomId are read with .Value, so any
			// row with a null in one of them throws during ToArray.
			var dbResult = StoredProcedureHelper.ActivityReportGetUnknownClusters(patientId, panelId, reportFromDate, reportTillDate)
				.Select(o => new UnknownClusterDataSelected
				{
					ActionId = o.iActionId,
					StartTime = o.StartTime.Value.RemoveMilliseconds(),
					EndTime = o.EndTime.Value.RemoveMilliseconds(),
					PreviousDeviceId = o.PreviousDeviceId.Value,
					PreviousRoomId = o.PreviousRoomId.Value
				})
				.ToArray();
			foreach (var r in dbResult)
			{
				res.Add(this.ParseUnknownClusterData(r));
			}
			return res;
		}

		public IEventDataLostCollection GetDataLostPeriodRowsFromDB(int panelId, DateTime reportFromDate, DateTime reportTillDate)
		{
			var res = IocManager.Instance.Resolve<IEventDataLostCollection>();
			var dbResult = StoredProcedureHelper.ActivityReportGetDataLostPeriods(panelId, reportFromDate, reportTillDate);

			foreach (var row in dbResult)
			{
				res.Add(this.ParseDataLostData(row));
			}

			return res;
		}

		private IEventDataLost ParseDataLostData(ActivityReportGetDataLostPeriodsResult row)
		{
			var data = IocManager.Instance.Resolve<IEventDataLost>();
			data.Id = row.id;
			// RowType is cast straight to DataLostPeriodTypes, so its number must match an enum
			// value.
			data.RowType = (DataLostPeriodTypes)row.RowType;
			data.StartTime = row.Started.Value.RemoveMilliseconds();
			data.EndTime = row.Ended == null ? default(DateTime?) : row.Ended.Value.RemoveMilliseconds();

			data.PreviousDeviceId = row.PreviousDeviceId;
			data.PreviousRoomId = row.PreviousRoomId;

			// A null id or one above 100 becomes NotDefined; any other id is parsed from its
			// digits. For example, 150 gives NotDefined, while 5 gives (ActvtTypes)5 even if no
			// member is named for 5.
			var tmp = row.PreviousDeviceId == null || row.PreviousDeviceId > 100 ? ActvtTypes.NotDefined : (ActvtTypes)Enum.Parse(typeof(ActvtTypes), row.PreviousDeviceId.ToString());

			data.PreviousLogicalLocation = tmp;
			data.PreviousLogicalActivity = tmp.ToLogical();

			return data;
		}

		private IEventData ParseEventData(EventDataSelected data)
		{
			var eventData = IocManager.Instance.Resolve<IEventData>();
			this.ParseEventData(data, eventData);
			return eventData;
		}

		/// <summary>
		/// Fills an existing IEventData so that ParseClusterData can reuse the same mapping for an
		/// IClusterData; this requires IClusterData to be assignable to IEventData.
		/// </summary>
		private void ParseEventData(EventDataSelected data, IEventData eventData)
		{
			eventData.Id = data.ActvtId;
			eventData.DeviceId = data.ActvtDevId;
			eventData.StartTime = data.DateTime;
			eventData.EndTime = data.EndTime;

			// Same mapping as for data-lost rows: a device id above 100 becomes NotDefined, and
			// any other id is parsed as its numeric enum value.
			var tmp = data.ActvtDevId > 100 ? ActvtTypes.NotDefined : (ActvtTypes)Enum.Parse(typeof(ActvtTypes), data.ActvtDevId.ToString());

			eventData.LogicalLocation = tmp;
			eventData.LogicalActivity = tmp.ToLogical();

			eventData.DeviceLabel = data.sLabel;
			eventData.RoomId = data.iDevRoomId;
			eventData.UnknownLocationThreshold = data.UnknownLocationThreshold;
		}

		private IClusterData ParseClusterData(ClusterDataSelected data)
		{
			var eventData = IocManager.Instance.Resolve<IClusterData>();
			this.ParseEventData(data, eventData);
			// Null span and null minimum duration both become 0. OriginalStartTime and
			// OriginalEndTime keep copies of the loaded times alongside StartTime and EndTime.
			eventData.ISpan = data.ISpan.GetValueOrDefault();
			eventData.MinmumDurationMinute = data.MinmumDurationMinute.GetValueOrDefault();
			eventData.OriginalStartTime = data.DateTime;
			eventData.OriginalEndTime = data.EndTime;
			eventData.AssociationId = data.AssociationId;

			return eventData;
		}

		/// <summary>
		/// Holds one procedure row after nullable columns are unwrapped, so that the shared
		/// ParseEventData works on one shape for both activities and clusters.
		/// </summary>
		private class EventDataSelected
		{
			public int ActvtId { get; set; }

			public int ActvtDevId { get; set; }

			public DateTime DateTime { get; set; }

			public DateTime? EndTime { get; set; }

			public int iDevRoomId { get; set; }

			public string sLabel { get; set; }

			public int? UnknownLocationThreshold { get; set; }
		}

		/// <summary>
		/// Extends the event row with cluster-only columns, so an instance can be given to
		/// ParseEventData(EventDataSelected, IEventData) as it is.
		/// </summary>
		private class ClusterDataSelected : EventDataSelected
		{
			public double? ISpan { get; set; }

			public int? MinmumDurationMinute { get; set; }

			public Guid? AssociationId { get; set; }
		}

		private class UnknownClusterDataSelected
		{
			public int ActionId { get; set; }

			public DateTime StartTime { get; set; }

			public DateTime EndTime { get; set; }

			public int PreviousDeviceId { get; set; }

			public int PreviousRoomId { get; set; }
		}
		private IEventDataUnknown ParseUnknownClusterData(UnknownClusterDataSelected data)
		{
			var eventData = IocManager.Instance.Resolve<IEventDataUnknown>();
			eventData.Id = data.ActionId;
			eventData.StartTime = data.StartTime;
			eventData.EndTime = data.EndTime;

			eventData.PreviousDeviceId = data.PreviousDeviceId;
			eventData.PreviousRoomId = data.PreviousRoomId;

			// Same device-id mapping as the other parsers; the id here is already non-nullable, so
			// only the above-100 check applies.
			var tmp = data.PreviousDeviceId > 100 ? ActvtTypes.NotDefined : (ActvtTypes)Enum.Parse(typeof(ActvtTypes), data.PreviousDeviceId.ToString());

			eventData.PreviousLogicalLocation = tmp;
			eventData.PreviousLogicalActivity = tmp.ToLogical();

			return eventData;
		}
		public IOutOfHomeCollection GetAllOOHDataFromTable(int panelId, DateTime reportFromDate, DateTime reportTillDate)
		{
			var res = IocManager.Instance.Resolve<IOutOfHomeCollection>();
			using (var ctx = new HC_DBEntities())
			{
				// Keeps records that overlap the report window: each one starts by reportTillDate
				// and either ends on or after reportFromDate or has not ended. For a window of
				// 08:00–20:00, a record from 06:00 to 09:00 is kept, an open record from 07:00 is
				// kept, and a record starting at 21:00 is dropped.
				var dbResult = ctx.OutOfHomeRecords.Where(ooh => ooh.CpId == panelId &&
					(
						(ooh.Started <= reportTillDate && ooh.Ended >= reportFromDate)
						||
						(ooh.Started <= reportTillDate && ooh.Ended == null)
					)
				)
				.ToArray();

				if (dbResult.Any())
				{
					foreach (var r in dbResult)
					{
						res.Add(this.ParseOOHRow(r));
					}
				}
			}
			return res;
		}

		private IEventDataOutOfHome ParseOOHRow(OutOfHomeRecords row)
		{
			var eventData = IocManager.Instance.Resolve<IEventDataOutOfHome>();
			// Started is non-nullable here, while a null Ended stays null, which marks a stay out
			// of home that has not ended.
			eventData.StartTime = row.Started.RemoveMilliseconds();
			eventData.EndTime = row.Ended == null ? default(DateTime?) : row.Ended.Value.RemoveMilliseconds();
			eventData.Id = (int)row.Id;
			return eventData;
		}
	}
}
