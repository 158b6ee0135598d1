/*
 * Affiliated request kinds; AffiliatedResponseBase pairs each of them except Token with a success
 * and an error response type.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    public enum AffiliatedRequestTypesEnum
    {
        Token,
        GetAccount,
        SetAccount,
        ActivateAccount,
        DeactivateAccount,
        DeleteAccount,
        AccountCreate,
        Alarm
    }
}
