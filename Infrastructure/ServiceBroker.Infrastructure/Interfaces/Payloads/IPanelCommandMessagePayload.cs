/*
 * Base of panel command payloads: the target panel id and the command kind.
 */
using ServiceBroker.Infrastructure.Enums;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    public interface IPanelCommandMessagePayload : IServerMessagePayload
    {
        int PanelId { get; }
        PanelCommandTypes PanelCommandType { get; }
    }
}
