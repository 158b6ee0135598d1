using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Caching
{
    public interface IPanelEndPointDataAccess
    {
        bool DoesPanelSupportStun(int panelId);
        PanelCommunicationModuleTypes GetPanelEndPointCommunicationMethods(int panelId);
    }
}
