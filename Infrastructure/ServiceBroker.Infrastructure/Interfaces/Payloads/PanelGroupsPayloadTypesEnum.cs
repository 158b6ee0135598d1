/*
 * The two kinds a panel group payload can carry: offline and offline check.
 */
namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    public enum PanelGroupsPayloadTypesEnum
    {
        PanelOffline,
        PanelOfflineCheck
    }
}
