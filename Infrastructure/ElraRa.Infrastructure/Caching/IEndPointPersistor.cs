/*
 * Returns the endpoint collection stored for a panel, looked up by panel id.
 */
namespace ElraRa.Infrastructure.Caching
{
    public interface IEndPointPersistor
    {
        PanelEndpointCollection GetPanelEndPoints(int panelId);
    }
}
