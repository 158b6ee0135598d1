/*
 * Outcome of handling one panel, with a description of the result.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelCommandManagerStateHandleResultItem
    {
        int PanelId { get; }

        string ResultDescription { get; }

        /// <summary>
        /// Tells the caller whether to update the retry for this panel.
        /// </summary>
        bool ShouldUpdateRetry();

        /// <summary>
        /// Maps the panel's current batch status to the status it should move to.
        /// </summary>
        BatchPanelStatus GetNewStatus(BatchPanelStatus currentStatus);
    }
}
