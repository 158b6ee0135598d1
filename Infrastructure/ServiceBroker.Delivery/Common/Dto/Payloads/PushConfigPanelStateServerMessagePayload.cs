/*
 * Carries a panel account and its push-config state as a bare integer, under the PushConfigState
 * type set by its constructor.
 */
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Delivery.Common.Dto.Payloads
{
    public class PushConfigPanelStateServerMessagePayload : ServerMessagePayload, IPushConfigPanelStateServerMessagePayload
    {
        public PushConfigPanelStateServerMessagePayload() : base(ServerMessageTypes.PushConfigState)
        {
        }

        public string PanelAccount { get; set; }
        public int PushConfigState { get; set; }
    }
}
