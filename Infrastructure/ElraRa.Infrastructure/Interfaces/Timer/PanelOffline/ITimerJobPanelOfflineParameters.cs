/*
 * Panel offline job parameters; like the command manager parameters, it declares PanelsBulkSize
 * itself.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer.PanelOffline
{
    public interface ITimerJobPanelOfflineParameters : ITimerJobParameters
    {
        int PanelsBulkSize { get; }
    }
}
