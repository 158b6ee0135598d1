/*
 * Plain implementations of the step count report interfaces. A response wrapper holds a report,
 * the report holds a time resolution and per-device entries, and each entry pairs a device with
 * step counts over start and end times. A separate filter carries account, panel, device id, time
 * resolution and a list of time ranges. Constructors create the empty collections and nested
 * report, so callers can add items straight away.
 */
using ElraRa.Infrastructure.Reports;
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.StepCountReport
{
    public class StepCountReportData : IStepCountReportData
    {
        public StepCountReportData()
        {
            // Starts with an empty report, so StepCountReport is not null unless a caller replaces
            // it.
            StepCountReport = new ElraRa.DataAccess.StepCountReport.StepCountReport();
        }

        public int Response { get; set; }

        public string ResponseDescription { get; set; }

        public bool Value { get; set; }

        public string Message { get; set; }


        public IStepCountReport StepCountReport { get; set; }
    }

    public class StepCountReport : IStepCountReport
    {
        public StepCountReport()
        {
            Devices = new List<IDeviceStepCountInformation>();
        }

        public string TimeResolution { get; set; }

        public List<IDeviceStepCountInformation> Devices { get; set; }
    }

    public class DeviceStepCountInformation : IDeviceStepCountInformation
    {
        public DeviceStepCountInformation()
        {
            StepCountInformations = new List<IStepCountInformation>();
        }

        public IDevice Device { get; set; }

        public List<IStepCountInformation> StepCountInformations { get; set; }
    }

    public class Device : IDevice
    {
        public string DeviceIdentifier { get; set; }

        public int? DeviceId { get; set; }

        public string ActivityType { get; set; }

        public string Label { get; set; }

        public string DeviceType { get; set; }

        public int? DeviceFamily { get; set; }
    }

    public class StepCountInformation : IStepCountInformation
    {
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public int? StepCount { get; set; }
    }

    public class StepCountReportFilter : IStepCountReportFilter
    {
        public StepCountReportFilter()
        {
            // Empty list on creation, so ranges can be added without a null check.
            TimeRanges = new List<ITimeRange>();
        }

        public string Account { get; set; }

        public List<ITimeRange> TimeRanges { get; set; }

        public int PanelId { get; set; }

        public string DeviceId { get; set; }

        public string TimeResolution { get; set; }
    }

    public class TimeRange : ITimeRange
    {
        public DateTime StartTime { get; set; }

        /// <summary>
        /// EndTime here may be null, unlike the non-null EndTime of StepCountInformation.
        /// </summary>
        public DateTime? EndTime { get; set; }
    }
}
