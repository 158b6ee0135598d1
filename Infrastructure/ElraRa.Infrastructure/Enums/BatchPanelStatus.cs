/*
 * Per-panel batch states; IsFinished counts both named members as final.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum BatchPanelStatus
    {
        FailedNoConnection,
        Canceled
    }
}
