/*
 * One blacklist entry, a panel id with its update time; GetPanelBlackList returns a list of these.
 */
namespace ElraRa.Infrastructure.Panels
{
    public class PanelsBlacklist
    {
        public int PanelId { get; set; }
        public DateTime UpdateTime { get; set; }
    }
}
