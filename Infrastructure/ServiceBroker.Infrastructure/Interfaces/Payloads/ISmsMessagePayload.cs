using System.Text;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    /// <summary>
    /// An SMS to send: number, text, encoding and the panel it concerns.
    /// </summary>
    public interface ISmsMessagePayload : IServerMessagePayload
    {
        string PhoneNumber { get; set; }
        string Message { get; set; }
        Encoding MessagEncoding { get; set; }
        int PanelId { get; set; }
    }
}
