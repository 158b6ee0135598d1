/*
 * Panel command manager job parameters, with PanelsBulkSize declared here rather than through
 * IPanleBulkSizeJobParameter.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer.PanelCommandManager
{
    public interface IPanelCommandManagerTimerJobParameters : ITimerJobParameters
    {
        int PanelsBulkSize { get; }
    }
}
