/*
 * Settable SMS payload with its own read-only header per instance, typed Queueable like the panel
 * command payload.
 */
using System.Text;
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Infrastructure.Dto
{
    public class SmsMessagePayload : ISmsMessagePayload
    {
        public ServerMessageHeader Header { get; } = new ServerMessageHeader { MessageType = ServerMessageTypes.Queueable };
        public string PhoneNumber { get; set; }
        public string Message { get; set; }
        public Encoding MessagEncoding { get; set; }
        public int PanelId { get; set; }
    }
}
