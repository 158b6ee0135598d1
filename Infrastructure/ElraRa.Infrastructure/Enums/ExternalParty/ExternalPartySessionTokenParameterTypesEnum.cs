/*
 * Session-token parameter keys: ExternalUserId 0, ExpirationSeconds 1.
 */
namespace ElraRa.Infrastructure.Enums.ExternalParty
{
    public enum ExternalPartySessionTokenParameterTypesEnum
    {
        ExternalUserId,
        ExpirationSeconds
    }
}
