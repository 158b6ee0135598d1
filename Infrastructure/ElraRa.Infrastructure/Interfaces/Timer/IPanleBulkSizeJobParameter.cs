/*
 * Shared contract for jobs that work through panels in bulks of PanelsBulkSize.
 */
namespace ElraRa.Infrastructure.Interfaces.Timer
{
    public interface IPanleBulkSizeJobParameter
    {
        int PanelsBulkSize { get; }
    }
}
