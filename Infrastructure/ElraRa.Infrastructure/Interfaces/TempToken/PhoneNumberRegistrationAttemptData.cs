/*
 * Plain settable registration attempt record. Unset fields keep their defaults: Id, VendorId and
 * RetryCount are 0, IsUsed is false, and the token and phone number are null.
 */
using ElraRa.Infrastructure.Interfaces.Notification;

namespace ElraRa.Infrastructure.Interfaces.TempToken
{
    public class PhoneNumberRegistrationAttemptData : IPhoneNumberRegistrationAttemptData
    {
        public int Id { get; set; }
        public int VendorId { get; set; }
        public int RetryCount { get; set; }
        public bool IsUsed { get; set; }
        public ITempToken TempToken { get; set; }
        public MobilePhoneNumberDto MobilePhoneNumber { get; set; }
    }
}
