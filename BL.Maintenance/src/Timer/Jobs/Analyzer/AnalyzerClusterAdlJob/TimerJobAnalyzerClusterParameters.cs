/*
 * Holds the settings for an analyzer cluster timer job: a process id and a panel group size.
 * InitInternal fills both as integers from a string-keyed parameter dictionary, where the
 * dictionary keys differ from the property names.
 */
using BL.Maintenance.Timer.Jobs.Base;
using System.Collections.Generic;
using ElraRa.Infrastructure.Interfaces.Timer.Analyzer;

namespace BL.Maintenance.Timer.Jobs.Analyzer.AnalyzerClusterAdlJob;

public class TimerJobAnalyzerClusterParameters : TimerJobParameters, ITimerJobAnalyzerClusterParameters
{
    public int ProcessId { get; set; }
    public int PanelsBulkSize { get; set; }

    protected override void InitInternal(Dictionary<string, string> parameters)
    {
        // The group size comes from the "BulkSize" entry, the process from "ProcessId".
        PanelsBulkSize = this.LoadSingleParameter<int>(parameters, "BulkSize");
        ProcessId = this.LoadSingleParameter<int>(parameters, "ProcessId");
    }
}
