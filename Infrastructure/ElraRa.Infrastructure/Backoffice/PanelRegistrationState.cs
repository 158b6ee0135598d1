/*
 * A panel's registration state. Existence, connection and suspension are ints rather than bools,
 * and the registration date is a string.
 */
namespace ElraRa.Infrastructure.Backoffice
{
    public class PanelRegistrationState
    {
        public int PanelExists { get; set; }
        public int UsersCount { get; set; }
        public int PanelConnected { get; set; }
        public int IsSuspended { get; set; }
        public int PanelId { get; set; }
        public string PanelRegistrationDate { get; set; }
    }
}
