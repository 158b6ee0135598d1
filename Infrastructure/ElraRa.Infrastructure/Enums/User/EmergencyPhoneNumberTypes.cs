/*
 * Emergency phone number kinds: RelatedDetails 0, Primary 1.
 */
namespace ElraRa.Infrastructure.Enums.User
{
    public enum EmergencyPhoneNumberTypes
    {
        RelatedDetails,
        Primary
    }
}
