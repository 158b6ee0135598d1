/*
 * Holds settings for a long-term analyzer timer job, filled from a string dictionary when the base
 * class calls InitInternal: a bulk size, a process id and an optional dependent-processes string.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using BL.Maintenance.Timer.Jobs.Base;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Timer.Analyzer;

namespace BL.Maintenance.Timer.Jobs.Analyzer.AnalyzerLongTerm
{
    public class TimerJobAnalyzerLongTermTasksParameters : TimerJobParameters, ITimerJobAnalyzerLongTermTasksParameters
    {
        #region Constructors
        public TimerJobAnalyzerLongTermTasksParameters()
        {
        }
        #endregion

        #region Fields and Properties

        public int PanelsBulkSize
        {
            get;
            private set;
        }
        public string DependentProcesses
        {
            get;
            private set;
        }

        /// <summary>
        /// Unlike the other two properties, this one can also be set from outside.
        /// </summary>
        public int ProcessId { get; set; }
        #endregion

        #region Methods

        protected override void InitInternal(Dictionary<string, string> parameters)
        {
            // The key is "BulkSize", not the property name.
            PanelsBulkSize = LoadSingleParameter<int>(parameters, "BulkSize");
            ProcessId = LoadSingleParameter<int>(parameters, "ProcessId");
            var dependantProcesses = LoadSingleParameter<string>(parameters, "DependantProcesses");
            // A null or empty value leaves DependentProcesses unchanged (null on a fresh
            // instance); note the key's spelling "DependantProcesses".
            if (!string.IsNullOrEmpty(dependantProcesses))
            {
                DependentProcesses = dependantProcesses;
            }
        }
        #endregion
    }
}
