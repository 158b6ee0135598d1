/*
 * User-level emergency call settings: whether calling is enabled, which kind of number to use, and
 * a custom number string. Unset values are false, the enum's 0 value and null.
 */
using ElraRa.Infrastructure.Enums.User;

namespace ElraRa.Infrastructure.Interfaces.Users
{
    public class ActiveEmergencyCallUserSettings : IActiveEmergencyCallUserSettings
    {
        public bool EnableCall { get; set; }
        public EmergencyPhoneNumberTypes PhoneNumberType { get; set; }
        public string CustomPhoneNumber { get; set; }
    }
}
