/*
 * Endpoint string for a panel, per integer communication type.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PanelsEndPoint
{
    public int PanelId { get; set; }

    public string PanelEndPoint { get; set; }

    public int CommunicationType { get; set; }
}
