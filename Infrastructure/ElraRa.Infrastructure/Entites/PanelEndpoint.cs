/*
 * A panel's endpoint string and its communication type as an int.
 */
namespace ElraRa.Infrastructure.Entites
{
    public class PanelEndpoint
    {
        public int PanelId { get; set; }
        public string PanelEndPoint { get; set; }
        public int CommunicationType { get; set; }
    }
}
