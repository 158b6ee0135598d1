/*
 * Panel group payload: a panel id range, a panel count, and an offline or offline-check kind.
 */
namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    public interface IPanelGroupsServerMessagePayload : IServerMessagePayload
    {
        int PanelsCount { get; set; }

        int StartPanelId { get; set; }

        int EndPanelId { get; set; }

        PanelGroupsPayloadTypesEnum GroupType { get; set; }
    }
}
