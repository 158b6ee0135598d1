/*
 * Holds the activity index rows in a list that starts empty rather than null.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class ActivityIndexContainer : IActivityIndexContainer
    {
        public List<IActivityIndexItem> ActivityIndexData { get; set; } = new List<IActivityIndexItem>();
    }
}
