/*
 * Paired device offline job parameters: the common members plus PanelsBulkSize from the shared
 * bulk interface.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer.PairedDeviceOfflineJob
{
    public interface ITimerJobPairedDeviceOfflineParameters : ITimerJobParameters, IPanleBulkSizeJobParameter
    {
    }
}
