using System.Text;

namespace ElraRa.Infrastructure.Sms
{
    /// <summary>
    /// An SMS provider, registered under its class name and picked by the SmsProviderIdentifier system parameter.
    /// </summary>
    public interface ICustomSmsSender
    {
        bool SendSms(string phoneNumber, string message, Encoding encoding, int panelId);
    }
}
