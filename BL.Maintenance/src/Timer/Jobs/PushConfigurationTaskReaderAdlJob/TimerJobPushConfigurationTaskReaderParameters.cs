namespace BL.Maintenance.Timer.Jobs.PushConfigurationTaskReaderAdlJob
{
    using System.Collections.Generic;
    using BL.Maintenance.Timer.Jobs.Base;
    using LORRITOR.Zeus.Core.Model.Enums;
    using ElraRa.Infrastructure.Interfaces;
    using ElraRa.Infrastructure.Interfaces.Timer.PushConfiguration;

    /// <summary>
    /// Represents <see cref="TimerJobPushConfigurationTaskReaderParameters"/> - parametes for this timer job type or child timer jobs
    /// </summary>
    public class TimerJobPushConfigurationTaskReaderParameters : TimerJobParameters, ITimerJobPushConfigurationTaskReaderParameters
    {
        /// <summary>
        /// Gets or sets: panels bulk size
        /// </summary>
        public int PanelsBulkSize { get; set; }

        /// <summary>
        /// Gets or sets: Process ID for Process DB validation of config
        /// </summary>
        public string ProcessId { get; set; }

        /// <summary>
        /// Gets or sets: Panel Service Package
        /// </summary>
        public PanelServicePackages PanelServicePackage { get; set; }

        /// <summary>
        /// Init for passed parameters
        /// </summary>
        /// <param name="parameters">Parameters to load</param>
        protected override void InitInternal(Dictionary<string, string> parameters)
        {
            // The setting key is "BulkSize", not the property name, so configuration entries must
            // use the shorter key. The value is read as an int, which sets the panel batch size.
            PanelsBulkSize = this.LoadSingleParameter<int>(parameters, "BulkSize");
            // The process identifier is used to validate configuration against the process
            // database. It is read under the same key name it has here.
            ProcessId = this.LoadSingleParameter<string>(parameters, "ProcessId");
            // This is read as the PanelServicePackages enum, so the configured text must name one
            // of that enum's members.
            PanelServicePackage = this.LoadSingleParameter<PanelServicePackages>(parameters, "PanelServicePackage");
        }
        
    }
}
