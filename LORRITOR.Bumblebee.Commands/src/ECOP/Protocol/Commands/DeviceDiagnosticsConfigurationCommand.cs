using System;
using System.ComponentModel.DataAnnotations;

using LORRITOR.Bumblebee.Common.Formatters;
using LORRITOR.Bumblebee.Common.Types;



namespace LORRITOR.Bumblebee.Commands.ECOP.Protocol.Commands
{
    /// <summary>
    /// Command to request a device/wireless repeater configuration
    /// </summary>
    [Serializable]
    public class DeviceDiagnosticsConfigurationCommand : ECOPCommand
    {
        /// <summary>
        /// Device Type
        /// </summary>
        [HexEnumArgumentFormatter(1, 2, typeof(FamilyDeviceType), "{0:X2}", System.Globalization.NumberStyles.HexNumber)]
        public FamilyDeviceType DeviceSubType { get; set; }

        /// <summary>
        /// Device Index on the panel
        /// </summary>
        [NumberArgumentFormatter(2, 2, "{0:d2}")]
        [Range(1,64)]
        public int DeviceId { get; set; }

        /// <summary>
        /// Log Settings - filtering and debugging types
        /// </summary>
        [HexEnumArgumentFormatter(3, 2, typeof(DiagnosticSettings), "{0:X2}", System.Globalization.NumberStyles.HexNumber)]
        public DiagnosticSettings LogSettings { get; set; }

        /// <summary>
        /// Written as a fixed eight-character field.
        /// </summary>
        [StringArgumentFormatter(4, 8)]
        public String LogModules { get; set; }

        /// <summary>
        /// Log Severity - what to log
        /// </summary>
        [NumberHexArgumentFormatter(5, 2, "{0:X2}")]
        [Range(0,5)]
        public int LogSeverity { get; set; }

        /// <summary>
        /// Telemetry Settings - generates event that summarizes counters of various events and statuses that happen on the device	
        /// </summary>
        [HexEnumArgumentFormatter(6, 2, typeof(DiagnosticSettings), "{0:X2}", System.Globalization.NumberStyles.HexNumber)]
        public DiagnosticSettings TelemetrySettings { get; set; }

        /// <summary>
        /// Number of seconds before telemetry generation   
        /// </summary>
        [NumberHexArgumentFormatter(7,4, "{0:X4}")]
        public int Interval { get; set; }

        /// <summary>
        /// The number of times the telemetry should be created	
        /// </summary>
        [NumberHexArgumentFormatter(8,4, "{0:X4}")]
        public int NumberOfIntervals { get; set; }

        
        /// <summary>
        /// Parameterless constructor for serialization.
        /// </summary>
        protected internal DeviceDiagnosticsConfigurationCommand()
        {           
        }

        /// <summary>
        /// Command "DC". Note that deviceSubType comes before id in the parameter list, unlike most
        /// commands.
        /// </summary>
        protected internal DeviceDiagnosticsConfigurationCommand(int panelId, FamilyDeviceType deviceSubType, Guid id, int deviceId, DiagnosticSettings logSettings,string logModule,int logSeverity, DiagnosticSettings telemetrySettings,  int interval, int numberOfIntervals) : base(panelId, "DC", id)
        {
            DeviceSubType = deviceSubType;
            DeviceId = deviceId;
            LogSettings = logSettings;
            LogModules = logModule;
            // Written as two hex digits; the valid range is 0 to 5.
            LogSeverity = logSeverity;
            TelemetrySettings = telemetrySettings;
            // Four hex digits, so at most 65535 seconds; 300 is sent as "012C".
            Interval = interval;
            NumberOfIntervals = numberOfIntervals;
        }
            
        public override string ToString()
        {
            // Always empty.
            return string.Format("");
        }

    }
}
