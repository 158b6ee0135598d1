/*
 * Holds the bulk size that the panel command manager job uses to split each batch's panels.
 */
using BL.Maintenance.Timer.Jobs.Base;
using ElraRa.Infrastructure.Interfaces.Timer.PanelCommandManager;

namespace BL.Maintenance.Timer.Jobs.PanelCommandManager;

public class PanelCommandManagerTimerJobParameters : TimerJobParameters, IPanelCommandManagerTimerJobParameters
{
  [CheckNullValues]
  public int PanelsBulkSize { get; set; }

  [CheckNullValues]
  protected override void InitInternal(Dictionary<string, string> parameters)
  {
    // Reads the "BulkSize" entry as an int into PanelsBulkSize.
    PanelsBulkSize = this.LoadSingleParameter<int>(parameters, "BulkSize");
  }
}
