/*
 * Carries a panel id, account, change interval and time-zone data such as TimeZoneService builds.
 * The command type is computed, always ModifyPanelTimeZoneData, and cannot be set. The header
 * keeps the base's default Queueable type.
 */
using ElraRa.Infrastructure.Entites;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Delivery.Common.Dto.Payloads
{
    /// <summary>
    /// A panel's time-zone change, for the panel command consumer.
    /// </summary>
    public class ModifyPanelTimeZoneDataCommandPayload : ServerMessagePayload, IModifyPanelTimeZoneDataCommandPayload
    {
        public int PanelId { get; set; }
        public PanelCommandTypes PanelCommandType => PanelCommandTypes.ModifyPanelTimeZoneData;
        public PanelTimeZoneData TimeZone { get; set; }
        public string PanelAccount { get; set; }
        public int PanelTimeZoneChangeInterval { get; set; }
    }
}
