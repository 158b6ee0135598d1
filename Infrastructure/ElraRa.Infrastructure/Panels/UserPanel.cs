/*
 * Panel id, integer panel type and installation site name; GetUserPanel returns it for a user id.
 */
namespace ElraRa.Infrastructure.Panels
{
    public class UserPanel
    {
        public int PanelId { get; set; }
        public int PanelType { get; set; }
        public string InstallationSiteName { get; set; }
    }
}
