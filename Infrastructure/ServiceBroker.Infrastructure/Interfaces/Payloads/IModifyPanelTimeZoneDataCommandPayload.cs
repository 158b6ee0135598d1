/*
 * Read-only time-zone command payload; the panel is named here by an account string, with a change
 * interval.
 */
using ElraRa.Infrastructure.Entites;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    public interface IModifyPanelTimeZoneDataCommandPayload : IPanelCommandMessagePayload
    {
        PanelTimeZoneData TimeZone { get; }
        string PanelAccount { get; }
        int PanelTimeZoneChangeInterval { get; }
    }
}
