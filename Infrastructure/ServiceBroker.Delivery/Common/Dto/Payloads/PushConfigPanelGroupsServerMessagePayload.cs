/*
 * A start and end panel id, a task id, a process id and a service package, under the
 * PushConfigGroup type set by its constructor. The package defaults to PosaOnly, the only named
 * value.
 */
using LORRITOR.Zeus.Core.Model.Enums;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Delivery.Common.Dto.Payloads
{
    public class PushConfigPanelGroupsServerMessagePayload : ServerMessagePayload, IPushConfigPanelGroupsServerMessagePayload
    {
        public PushConfigPanelGroupsServerMessagePayload() : base(ServerMessageTypes.PushConfigGroup)
        {
        }

        public int StartPanelId { get; set; }
        public int EndPanelId { get; set; }
        public Guid TaskId { get; set; }
        public int ProcessId { get; set; }
        public PanelServicePackages PanelServicePackage { get; set; }
    }
}
