/*
 * Builds step-count report data for a panel's step-counting installations and lists those
 * installations as report options. SetTimeRanges takes the installations from GetDevicesList, gets
 * per-device totals from a stored procedure and turns each row into a one-day entry. FillEmptyDays
 * then adds null-count days for the filter's time ranges, and the entries are sorted.
 * GetStepCountDevices returns nothing unless the panel version check passes. GetDeviceType maps an
 * activity code to a device type for both paths, and SetTimeRanges writes each device id back into
 * the filter it is given.
 */
using System;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.Panel;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using ElraRa.DataAccess.NH.StoredProcedures;
using ElraRa.DataAccess.StoredProcedures;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Reports;
using ElraRa.Infrastructure.Interfaces.Activity;

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {


        /// <summary>
        /// Adds one device entry per matching installation to the report. An installation without a
        /// first step-count time still gets an entry, but its StepCountInformations list is left as
        /// resolved.
        /// </summary>
        private void SetTimeRanges(IStepCountReportFilter stepCountReportFilter, StringBuilder trBuild
            , HC_DBEntities ctx, IStepCountReportData stepCountReportData, DateTime? maxTimeRange)
        {
            // GetDevicesList materializes its query with ToList, so the list is fixed before the
            // loop overwrites the filter's DeviceId.
            foreach (var dev in GetDevicesList(stepCountReportFilter, ctx))
            {
                // The filter keeps the last device's id after the method returns, so a later
                // GetDevicesList call with it would match only that device.
                stepCountReportFilter.DeviceId = dev.RowId;
                // trBuild is passed unchanged as the time-range argument for each device.
                var res = StoredProcedureHelper.GetStepCountByTimeRanges((stepCountReportFilter.DeviceId), (stepCountReportFilter.PanelId), trBuild.ToString());
                IDeviceStepCountInformation deviceStepCountInformation = IocManager.Instance.Resolve<IDeviceStepCountInformation>();

                var deviceInformation = IocManager.Instance.Resolve<IDevice>();
                deviceInformation.DeviceId = dev.iDevRoomId;
                deviceInformation.DeviceIdentifier = dev.RowId;
                deviceInformation.ActivityType = LogicalActivityTypesEnum.StepCount.ToString();
                deviceInformation.Label = dev.sLabel;
                var devT = GetDeviceType(dev.iActivityDevId ?? 0);
                deviceInformation.DeviceType = devT.ToString();
                deviceInformation.DeviceFamily = dev.iDeviceFamily;

                var firstStepCountTime = dev.FirstStepCountTime;


                if (firstStepCountTime != null)
                {
                    deviceStepCountInformation.StepCountInformations = new List<IStepCountInformation>();

                    // Rows dated before the device's first step-count time are dropped.
                    foreach (var data in res.Where(x => x.ReportDate >= firstStepCountTime).OrderBy(x => x.ReportDate))
                    {
                        IStepCountInformation stepCountInformation = IocManager.Instance.Resolve<IStepCountInformation>();
                        stepCountInformation.StepCount = data.TotalSteps;
                        //x => x.Date it clears the time of the report because now we do only one date report in day
                        stepCountInformation.StartTime = DateTime.SpecifyKind(data.ReportDate.Date, DateTimeKind.Unspecified);
                        // A row reported at 14:30 on day D becomes D 00:00 to D+1 00:00, so each
                        // row covers exactly one calendar day.
                        stepCountInformation.EndTime = DateTime.SpecifyKind(data.ReportDate.AddDays(1).Date, DateTimeKind.Unspecified);
                        deviceStepCountInformation.StepCountInformations.Add(stepCountInformation);
                    }

                    // Gap rows are appended after the real rows, so the list is out of order until
                    // the next line sorts it by StartTime.
                    FillEmptyDays(stepCountReportFilter, deviceStepCountInformation, maxTimeRange);
                    deviceStepCountInformation.StepCountInformations = deviceStepCountInformation.StepCountInformations.OrderBy(x => x.StartTime).ToList();



                }
                deviceStepCountInformation.Device = deviceInformation;
                stepCountReportData.StepCountReport.Devices.Add(deviceStepCountInformation);
            }
        }

        /// <summary>
        /// An empty or null DeviceId in the filter selects every step-count installation on the
        /// panel; otherwise only the row with that RowId.
        /// </summary>
        protected List<InstallationTbl> GetDevicesList(IStepCountReportFilter stepCountReportFilter, HC_DBEntities ctx)
        {

            return ctx.InstallationTbl.Where(x => x.iCpId == stepCountReportFilter.PanelId && (string.IsNullOrEmpty(stepCountReportFilter.DeviceId) || x.RowId == stepCountReportFilter.DeviceId) && x.iActivityDevId == (int)LogicalActivityTypesEnum.StepCount).ToList();
        }


        /// <summary>
        /// For each day in each filter range, adds an entry with a null StepCount if no entry
        /// starts on that date yet. Because the check also sees entries added for earlier ranges,
        /// overlapping ranges don't create duplicate days.
        /// </summary>
        private void FillEmptyDays(IStepCountReportFilter stepCountReportFilter, IDeviceStepCountInformation deviceStepCountInformation, DateTime? maxTimeRange)
        {
            foreach (var timeRange in stepCountReportFilter.TimeRanges.OrderBy(x => x.StartTime))
            {

                // A range with no EndTime needs maxTimeRange to have a value; otherwise Value
                // throws.
                DateTime dtEnd = timeRange.EndTime ?? maxTimeRange.Value;
                DateTime dtStart = timeRange.StartTime.Date;
                // Both ends are inclusive by date: a range from D 08:00 to D+2 00:00 yields D, D+1
                // and D+2. The date moves forward through the last two lines of the body.
                for (var date = dtStart.Date; date <= dtEnd.Date; dtStart = date.AddDays(1))
                {
                    if (!deviceStepCountInformation.StepCountInformations.Any(x => x.StartTime.Date == date))
                    {
                        IStepCountInformation stepCountInformation = IocManager.Instance.Resolve<IStepCountInformation>();
                        stepCountInformation.StepCount = null;
                        stepCountInformation.StartTime = DateTime.SpecifyKind(date, DateTimeKind.Unspecified);
                        stepCountInformation.EndTime = DateTime.SpecifyKind(date.AddDays(1), DateTimeKind.Unspecified);
                        deviceStepCountInformation.StepCountInformations.Add(stepCountInformation);
                    }
                    dtStart = date.AddDays(1);
                    date = dtStart.Date;
                }
            }
        }

        /// <summary>
        /// Uses its own context, which is disposed on return.
        /// </summary>
        public List<IStepCountReportOption> GetStepCountDevices(int panelId)
        {
            using (var ctx = new HC_DBEntities())
            {
                var stepCountDevices = new List<IStepCountReportOption>();

                // A panel that fails the version check gets an empty list rather than null.
                if (!IsPanelVersionUpForStepCount(panelId, ctx))
                    return stepCountDevices;

                var installations = ctx.InstallationTbl.Where(row => row.iCpId == panelId && row.iActivityDevId == (int)LogicalActivityTypesEnum.StepCount).ToList();

                foreach (var installation in installations)
                {
                    var stepCountReportOption = IocManager.Instance.Resolve<IStepCountReportOption>();

                    var activityDeviceDetailse = IocManager.Instance.Resolve<IActivityStatusDeviceDetails>();
                    activityDeviceDetailse.DeviceIdentifier = installation.RowId;
                    activityDeviceDetailse.DeviceId = installation.iDevRoomId ?? 0;
                    // Value cannot fail here, since the query only keeps rows whose iActivityDevId
                    // equals the step-count value.
                    activityDeviceDetailse.ActivityTyp = (ActivityType)installation.iActivityDevId.Value;
                    activityDeviceDetailse.Lable = installation.sLabel;
                    activityDeviceDetailse.DeviceTyp = GetDeviceType(installation.iActivityDevId ?? 0);
                    activityDeviceDetailse.DeviceFamily = installation.iDeviceFamily;
                    stepCountReportOption.Device = activityDeviceDetailse;
                    stepCountReportOption.FirstStepCount = installation.FirstStepCountTime;
                    stepCountDevices.Add(stepCountReportOption);
                }

                return stepCountDevices;
            }
        }

        #region HelperMethods

        /// <summary>
        /// isIpd overrides the code and returns Panel; the calls in this class never pass it, so
        /// they always go through the switch.
        /// </summary>
        private AdlDeviceTypeEnum GetDeviceType(int activity, bool isIpd = false)
        {

            if (isIpd)
                return AdlDeviceTypeEnum.Panel;

            switch (activity)
            {
                // Codes 1 and 2 share one result.
                case 1:
                case 2:
                    return AdlDeviceTypeEnum.Window;
                case 8:
                    return AdlDeviceTypeEnum.Beds;
                case 9:
                    return AdlDeviceTypeEnum.Sofa;
                case 10:
                    return AdlDeviceTypeEnum.Kitchen;
                case 11:
                    return AdlDeviceTypeEnum.Dining;
                case 12:
                    return AdlDeviceTypeEnum.Bathroom;
                case 13:
                    return AdlDeviceTypeEnum.StepCounter;
                case 14:
                    return AdlDeviceTypeEnum.Remote;
                case 15:
                    return AdlDeviceTypeEnum.IpdUnit;
                // Any code not listed, including the 0 that callers pass for a missing activity
                // id, falls back to Regular.
                default:
                    return AdlDeviceTypeEnum.Regular;
            }
        }

        #endregion HelperMethods
    }
}
