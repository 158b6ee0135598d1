/*
 * Contract for one stored phone registration attempt: the vendor and mobile number it belongs to,
 * the issued temporary token, the retry count and whether it has been used.
 */
using ElraRa.Infrastructure.Interfaces.Notification;

namespace ElraRa.Infrastructure.Interfaces.TempToken
{
    public interface IPhoneNumberRegistrationAttemptData
    {
        int Id { get; set; }
        int VendorId { get; set; }
        int RetryCount { get; set; }
        bool IsUsed { get; set; }
        ITempToken TempToken { get; set; }
        MobilePhoneNumberDto MobilePhoneNumber { get; set; }
    }
}
