/*
 * Reads the "BulkSize" entry of the raw parameter dictionary as an int into PanelsBulkSize, which
 * is the number of panels per group the panel-offline job publishes.
 */
using System.Collections.Generic;
using BL.Maintenance.Timer.Jobs.Base;
using ElraRa.Infrastructure.Interfaces.Timer.PanelOffline;

namespace BL.Maintenance.Timer.Jobs.PanelOfflineAdlJob;

public class TimerJobPanelOfflineParameters : TimerJobParameters, ITimerJobPanelOfflineParameters
{
    public int PanelsBulkSize { get; set; }

    protected override void InitInternal(Dictionary<string, string> parameters)
    {
        PanelsBulkSize = LoadSingleParameter<int>(parameters, "BulkSize");
    }
}
