/*
 * Outcomes of affiliated calls: TokenError for an invalid token, then one success and one error
 * member per request kind, paired in AffiliatedResponseBase's table, with Alarm using
 * OperationSucceeded and OperationFailed.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    public enum AffiliatedResponseTypesEnum
    {
        TokenError,
        AccountReceived,
        AccountNotFound,
        SetAccountSuccess,
        SetAccountError,
        AccountActivated,
        ActivateAccountError,
        AccountDeactivated,
        DeactivateAccountError,
        AccountDeleted,
        DeleteAccountError,
        AccountCreated,
        AccountAlreadyExist,
        OperationSucceeded,
        OperationFailed
    }
}
