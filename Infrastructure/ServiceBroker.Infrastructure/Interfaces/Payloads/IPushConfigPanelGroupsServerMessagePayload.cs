/*
 * Push-config payload covering a panel id range, with task and process ids and a panel service
 * package.
 */
using LORRITOR.Zeus.Core.Model.Enums;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    public interface IPushConfigPanelGroupsServerMessagePayload : IServerMessagePayload
    {
        int StartPanelId { get; set; }

        int EndPanelId { get; set; }

        Guid TaskId { get; set; }

        int ProcessId { get; set; }

        PanelServicePackages PanelServicePackage { get; set; }
    }
}
