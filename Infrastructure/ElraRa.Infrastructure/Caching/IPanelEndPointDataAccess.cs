/*
 * Reads and writes panel endpoints by panel id: STUN support, communication module types, one
 * endpoint or all of them, and a batch add-or-update.
 */
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.Caching
{
    public interface IPanelEndPointDataAccess
    {
        bool DoesPanelSupportStun(int panelId);
        PanelCommunicationModuleTypes GetPanelEndPointCommunicationMethods(int panelId);
        void AddOrUpdate(IEnumerable<PanelEndpoint> panelEndpoints);
        PanelEndpoint GetPanelEndPoint(int panelId);
        PanelEndpointCollection GetPanelEndPoints(int panelId);
    }
}
