/*
 * User-level emergency call contract: an enable flag, the number type chosen, and a custom number
 * string.
 */
using ElraRa.Infrastructure.Enums.User;

namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IActiveEmergencyCallUserSettings
    {
        bool EnableCall { get; set; }
        EmergencyPhoneNumberTypes PhoneNumberType { get; set; }
        string CustomPhoneNumber { get; set; }
    }
}
