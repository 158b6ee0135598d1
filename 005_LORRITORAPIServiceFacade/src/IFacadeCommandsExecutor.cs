using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Enums;

namespace LORRITOR.API.Service.Facade
{
    /// <summary>
    /// The facade as its callers reach it: the panel handler sends the time zone through it.
    /// </summary>
    public interface IFacadeCommandsExecutor
    {
        CommunicationChannelType GetPanelPreferedSendingMethod(int panelId, out string phoneNumber);

        StatusResult PanelTimeZoneSet(PanelTimeZoneData timeZone, string panelAccount, int panelTimeZoneChangeInterval, string phoneNumber, CommunicationChannelType communicationChannelType);
    }
}
