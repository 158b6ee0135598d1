/*
 * Endpoint string and integer communication type for one panel.
 */
namespace ElraRa.DataAccess.ConfigurationDA;

public partial class PanelsEndPoint
{
    public int PanelId { get; set; }

    public string PanelEndPoint { get; set; }

    public int CommunicationType { get; set; }
}
