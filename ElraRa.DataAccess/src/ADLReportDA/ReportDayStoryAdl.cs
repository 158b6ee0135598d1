/*
 * Reads a patient's day-story data from the HC_DBEntities database for one panel: installed
 * devices, PoSA and bed-sensor intervals, out-of-home intervals and raw activity events. Each
 * public method opens its own context and, when no panelId is given, looks up the patient's panel
 * through GetPanelIdByPatientId, returning an empty list if none is found. The time-based methods
 * default a missing EndTime to midnight after StartTime's date and select records that fall in or
 * overlap that window. Each row becomes an object resolved from IocManager, labelled with the
 * sLabel of the matching family-1 InstallationTbl row, or with an empty string when no row
 * matches.
 */
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Reports;
using ElraRa.Infrastructure.Enums;
using ElraRa.DataAccess.ADLDbModel;
using System.Linq;
using System;
using System.Collections.Generic;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.DataAccess.ADLReportDA
{
    public class ReportDayStoryAdl : IReportDayStoryAdl
    {
        /// <summary>
        /// Used only by GetPanelIdByPatientId, to log a patient that has no panel.
        /// </summary>
        private readonly Logger _logger = new Logger(typeof(ReportActivityLevelExpressAdl), ElraRaLogicalUnit.UNKNOWN);

        /// <summary>
        /// Returns every family-1 installation on the panel, with no time filter.
        /// </summary>
        public List<IDayStoryDeviceData> GetDevices(int PatientId, int? panelId = null)
		{
			List<IDayStoryDeviceData> result = new List<IDayStoryDeviceData>();
			using (var ctx = new ADLDbModel.HC_DBEntities())
			{
				if (!panelId.HasValue)
				{
					// The caller's name is passed so that the log entry shows which query failed
					// to find a panel.
					panelId = GetPanelIdByPatientId(PatientId, ctx, nameof(GetDevices));
					if (!panelId.HasValue)
					{
						return result;
					}
				}
				
				foreach (var item in ctx.InstallationTbl.Where(o => o.iCpId == panelId && o.iDeviceFamily == 1))
				{
					var resu = IocManager.Instance.Resolve<IDayStoryDeviceData>();
					resu.ActivityType = (Infrastructure.Enums.ActivityType)item.iActivityDevId;
					// Nullable.Value throws InvalidOperationException if an installation row has
					// no iDevRoomId.
					resu.DeviceId = item.iDevRoomId.Value;
					resu.DeviceLabel = item.sLabel.Trim();
					if (item.HardwareType != null)
					{
						// When HardwareType is null, HardwareDeviceType keeps whatever default the
						// resolved object has.
						resu.HardwareDeviceType = (Infrastructure.Enums.Adl.AdlHardwareDeviceTypeEnum?)item.HardwareType;
					}
					result.Add(resu);
				}
				return result;
			}
		}

		public List<IPanelPoSABaseDataAdl> GetPoSA(int PatientId, DateTime StartTime, DateTime? EndTime = null, int? panelId = null)
		{
            List<IPanelPoSABaseDataAdl> result = new List<IPanelPoSABaseDataAdl>();
			using (var ctx = new ADLDbModel.HC_DBEntities())
			{

                if (!panelId.HasValue)
                {
                    panelId = GetPanelIdByPatientId(PatientId, ctx, nameof(GetPoSA));
					if (!panelId.HasValue)
					{
						return result;
					}
				}

				// Records whether the caller omitted EndTime, because only then are open intervals
				// capped later.
				bool EndTimeNull = false;
				if (!EndTime.HasValue)
				{
					EndTimeNull = true;
					// For example, a StartTime of 14:30 on some day gives an EndTime of 00:00 on
					// the next day.
					EndTime = StartTime.Date.AddDays(1);
				}

				// A record matches if it starts strictly inside the window, ends strictly inside
				// it, is still open and started by EndTime, or spans the whole window. The label
				// comes from the first family-1 installation with the same panel and device.
				var needed1 = from x in ctx.PoSARecords
							  let installation = ctx.InstallationTbl.FirstOrDefault(o => o.iCpId == x.CpId && o.iDevRoomId == x.DeviceId && o.iDeviceFamily == 1)
                              where x.CpId == panelId
							  && ((x.Started > StartTime && x.Started < EndTime) || (x.Ended > StartTime && x.Ended < EndTime) || (x.Ended == null && x.Started <= EndTime) || (x.Started <= StartTime && x.Ended >= EndTime))
							  select new { x.Id, x.CpId, x.DeviceId, x.Started, x.Ended, x.Duration, x.ActivityTypeId, x.StatusId, DeviceLabel = installation == null ? string.Empty : installation.sLabel };

                // After materialising, rows that agree on every field except Id are merged, and
                // the highest Id is kept. For example, identical rows with Ids 7 and 9 give a
                // single entry with Id 9.
                foreach (var i in needed1.ToArray().GroupBy(o => new { o.CpId, o.DeviceId, o.DeviceLabel, o.Started, o.Ended, o.Duration, o.ActivityTypeId, o.StatusId }).Select(x => new { x.OrderByDescending(z => z.Id).FirstOrDefault().Id, x.Key.CpId, x.Key.DeviceId, x.Key.DeviceLabel, x.Key.Started, x.Key.Ended, x.Key.Duration, x.Key.ActivityTypeId, x.Key.StatusId }).ToArray())
				{
					var resu = IocManager.Instance.Resolve<IPanelPoSABaseDataAdl>();
					resu.Id = i.Id;
                    resu.CpId = panelId.Value;
                    resu.DeviceId = i.DeviceId;
                    resu.DeviceLabel = i.DeviceLabel.Trim();
                    resu.Started = i.Started;
                    // If the caller omitted EndTime, an open interval is reported as ending at the
                    // computed midnight. With an explicit EndTime, a null Ended is passed through
                    // unchanged.
                    resu.Ended = EndTimeNull ? (i.Ended.HasValue ? i.Ended : EndTime) : i.Ended;
                    resu.Duration = i.Duration ?? 0;
                    resu.ActivityType = (ActivityType)i.ActivityTypeId;
					// StatusId is narrowed to byte before the enum cast.
					resu.Status = (PoSAStatusType)(byte)i.StatusId;
					result.Add(resu);
				}


				// Bed-sensor records are joined to their installation by panel and device. Only
				// family-1 devices that have at least one parent association of type 1 are kept,
				// and the same overlap test as the PoSA query applies.
				var needed2 = ctx.BedSensorRecords
					.Join(ctx.InstallationTbl, o => new { o.CpId, o.DeviceId }, o => new { CpId = o.iCpId.Value, DeviceId = o.iDevRoomId.Value }, (x, bd) => new { x,bd })
					.Where(x => x.x.CpId == panelId
					&& ((x.x.Started > StartTime && x.x.Started < EndTime) || (x.x.Ended > StartTime && x.x.Ended < EndTime) || (x.x.Ended == null && x.x.Started <= EndTime) || (x.x.Started <= StartTime && x.x.Ended >= EndTime))
                    && x.bd.iDeviceFamily == 1
					&& x.bd.DeviceAssociationParentDevice.Any(o => o.AssociationType == 1));
                foreach (var i in needed2.Select(o => new {Record = o.x,Device = o.bd }))
                {
                    var resu = IocManager.Instance.Resolve<IPanelPoSABaseDataAdl>();
					// The entry is reported under the associated device from the first type-1
					// association, so the DeviceId, label and activity type are that device's, not
					// the bed sensor's.
					var installation = i.Device.DeviceAssociationParentDevice.Where(o => o.AssociationType == 1).First().AssociatedDevice;
                    // The Id is negated so these entries can be told apart from PoSARecords Ids in
                    // the same list.
                    resu.Id = -i.Record.Id;
                    resu.CpId = panelId.Value;
                    resu.DeviceId = installation.iDevRoomId.Value;
                    resu.DeviceLabel = installation.sLabel.Trim();
                    resu.Started = i.Record.Started;
                    // Unlike PoSA records, bed-sensor intervals are neither deduplicated nor
                    // capped when Ended is null.
                    resu.Ended = i.Record.Ended;
                    resu.Duration = i.Record.Duration ?? 0;
                    resu.ActivityType = (ActivityType)installation.iActivityDevId.Value;
					// Bed-sensor entries always get status 0.
					resu.Status = (PoSAStatusType)((byte)(0));
					result.Add(resu);
                }

				return result;
			}
		}

		public List<IOutOfHomeRecord> GetOutOfHome(int PatientId, DateTime StartTime, DateTime? EndTime = null,int? panelId = null)
		{
			List<IOutOfHomeRecord> result = new List<IOutOfHomeRecord>();
			using (var ctx = new ADLDbModel.HC_DBEntities())
			{

				if (!panelId.HasValue)
				{
					panelId = GetPanelIdByPatientId(PatientId, ctx, nameof(GetOutOfHome));
					if (!panelId.HasValue)
					{
						return result;
					}
				}

				bool EndTimeNull = false;
				if (!EndTime.HasValue)
				{
					EndTimeNull = true;
					EndTime = StartTime.Date.AddDays(1);
				}

				// The overlap test here is inclusive at both ends: started on or before EndTime,
				// and either still open or ended on or after StartTime.
				var needed = from x in ctx.OutOfHomeRecords
							 let installation = ctx.InstallationTbl.FirstOrDefault(o => o.iCpId == x.CpId && o.iDevRoomId == x.DeviceId && o.iDeviceFamily == 1)
							 where x.CpId == panelId && x.Started <= EndTime
							 && (x.Ended == null || x.Ended >= StartTime)
							 select new { OutOfHomeRecord = x, DeviceLabel = installation == null ? string.Empty : installation.sLabel };

				foreach (var i in needed)
				{
					var resu = IocManager.Instance.Resolve<IOutOfHomeRecord>();
					resu.Id = i.OutOfHomeRecord.Id;
					resu.DeviceId = i.OutOfHomeRecord.DeviceId;
					resu.DeviceLabel = i.DeviceLabel.Trim();
                    resu.Duration = i.OutOfHomeRecord.Duration == null ? (float?)null : (float)i.OutOfHomeRecord.Duration;
                    resu.Ended = i.OutOfHomeRecord.Ended;
					// The stored StatusId is cast directly to the OutOfHomeStatusTypes enum.
					resu.StatusId = (LORRITOR.Zeus.Core.Model.Enums.OutOfHomeStatusTypes)(i.OutOfHomeRecord.StatusId);
					resu.Started = i.OutOfHomeRecord.Started;
                    // This overrides the Ended value set above. Open records are capped at the
                    // computed midnight only when the caller omitted EndTime.
                    resu.Ended = EndTimeNull ? (i.OutOfHomeRecord.Ended.HasValue ? i.OutOfHomeRecord.Ended : EndTime) : i.OutOfHomeRecord.Ended;
                    resu.CpId = panelId.Value;
					result.Add(resu);
				}

				return result;
			}
		}

		public List<IRawActivityRecord> GetRawActivities(int PatientId, DateTime StartTime, DateTime? EndTime = null,int? panelId = null)
		{
			List<IRawActivityRecord> result = new List<IRawActivityRecord>();
            using (var ctx = new ADLDbModel.HC_DBEntities())
			{
				if (!panelId.HasValue)
				{
					panelId = GetPanelIdByPatientId(PatientId, ctx, nameof(GetRawActivities));
					if (!panelId.HasValue)
					{
						return result;
					}
				}

				// There is no EndTimeNull flag here, so raw activity end times are never capped.
				if (!EndTime.HasValue)
				{
					EndTime = StartTime.Date.AddDays(1);
				}

				// The window is inclusive, so events stamped exactly at StartTime or at EndTime
				// are returned.
				var needed = from w in ctx.RawActivities
							 let installation = ctx.InstallationTbl.FirstOrDefault(o => o.iCpId == w.CpId
							 && o.iDevRoomId == w.iDevRoomId && o.iDeviceFamily == 1)
							 where w.CpId == panelId
							 && (w.DateTime >= StartTime
							 && (EndTime == null
							 || (EndTime != null && w.DateTime <= EndTime)))
							 select new { w.ActvtId, w.CpId, w.ActvtDevId, w.DateTime, w.EndTime, w.Duration, w.ActvtGroupId, w.ActvtSigId, w.iDevRoomId, DeviceLabel = installation == null ? string.Empty : installation.sLabel };
				
				// Duplicates are merged as in GetPoSA: rows identical apart from ActvtId collapse
				// into one entry that keeps the highest ActvtId.
				foreach (var i in needed.ToArray().GroupBy(o => new { o.CpId, o.ActvtDevId, o.DateTime, o.EndTime, o.Duration, o.ActvtGroupId, o.ActvtSigId, o.iDevRoomId, o.DeviceLabel}).Select(o => new { o.OrderByDescending(z => z.ActvtId).FirstOrDefault().ActvtId, o.Key.CpId, o.Key.ActvtDevId, o.Key.DateTime, o.Key.EndTime, o.Key.Duration, o.Key.ActvtGroupId, o.Key.ActvtSigId, o.Key.iDevRoomId, o.Key.DeviceLabel }).ToArray())
				{
					var resu = IocManager.Instance.Resolve<IRawActivityRecord>();
					resu.Id = i.ActvtId;
					resu.CpId = i.CpId;
					resu.ActivityType = (ActivityType)i.ActvtDevId;
					resu.Started = i.DateTime;
					resu.Ended = i.EndTime;
					resu.Duration = i.Duration;
					resu.ActivityGroupId = i.ActvtGroupId;
					resu.ActivitySignalId = i.ActvtSigId;
					resu.DeviceId = i.iDevRoomId.Value;
					resu.DeviceLabel = i.DeviceLabel.Trim();
					result.Add(resu);
				}

				// Finds the single most recent event with ActvtDevId 2 that happened strictly
				// before StartTime.
				var olddoor = ctx.RawActivities.Where(o => o.CpId == panelId && o.ActvtDevId == 2
					&& o.DateTime < StartTime).OrderByDescending(o => o.DateTime).Take(1).FirstOrDefault();
				// That earlier event is added only when its ActvtSigId is 1, which carries its
				// state into the window.
				if (olddoor != null && olddoor.ActvtSigId == 1)
				{
                    var needed2 = from w in ctx.RawActivities
                                 let installation = ctx.InstallationTbl.FirstOrDefault(o => o.iCpId == w.CpId
                                 && o.iDevRoomId == w.iDevRoomId && o.iDeviceFamily == 1)
                                 where w.ActvtId == olddoor.ActvtId
                                 select new { w, DeviceLabel = installation == null ? string.Empty : installation.sLabel };
					// First cannot fail here, because olddoor was just read from the same table by
					// its ActvtId.
					var i = needed2.First();
                    var resu = IocManager.Instance.Resolve<IRawActivityRecord>();
                    resu.Id = i.w.ActvtId;
                    resu.CpId = i.w.CpId;
                    resu.ActivityType = (ActivityType)i.w.ActvtDevId;
                    resu.Started = i.w.DateTime;
                    resu.Ended = i.w.EndTime;
                    resu.Duration = i.w.Duration;
                    resu.ActivityGroupId = i.w.ActvtGroupId;
                    resu.ActivitySignalId = i.w.ActvtSigId;
                    resu.DeviceId = i.w.iDevRoomId.Value;
                    resu.DeviceLabel = i.DeviceLabel.Trim();
                    result.Add(resu);
                }

				// Sorting by Started puts the earlier event before all in-window events, since its
				// timestamp precedes StartTime.
				return result.OrderBy(d=>d.Started).ToList();
			}
		}

		/// <summary>
		/// Takes the first CpUsrTbl row for the user. If a user is linked to several panels, which
		/// panel is returned depends on the database's row order.
		/// </summary>
		private int? GetPanelIdByPatientId(int patientId, ADLDbModel.HC_DBEntities ctx, string callerMethodName)
		{
				var cpUsrTbl = ctx.CpUsrTbl.FirstOrDefault(w => w.iUsrId == patientId);
				if (cpUsrTbl == null)
				{
					_logger.ErrorWithoutException(callerMethodName, "There is no Panel for User/Patient Id: " + patientId);
					return null;
				}
				return cpUsrTbl.iCpId;
		}
	}
}
