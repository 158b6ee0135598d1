/*
 * Immutable pair of latest activity times, local and UTC, both nullable and set only through the
 * constructor.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class PanelLatestDetection
    {
        public PanelLatestDetection(DateTime? latestActivity, DateTime? latestActivityUtc)
        {
        LatestActivity = latestActivity;
        LatestActivityUtc = latestActivityUtc;
        }

        public DateTime? LatestActivity { get; }

        public DateTime? LatestActivityUtc { get; }
    }
}
