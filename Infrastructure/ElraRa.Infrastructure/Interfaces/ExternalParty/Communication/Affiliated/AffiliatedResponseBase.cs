/*
 * Turns the partner's raw reply text into a typed response for the request kind that produced it.
 * ParseResponse reads the body as a JSON object and handles an invalid_token error first. It then
 * builds the GetAccount success subclass that carries the phones, and otherwise picks the request
 * kind's success or error member from the table. A blank body becomes an empty object, which has
 * no "error" and therefore reads as success.
 */
using Newtonsoft.Json.Linq;

namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    /// <summary>
    /// The partner's JSON reply: "error" = "invalid_token" means the token has to be renewed; any other "error" is
    /// the request's refusal and its absence the request's success (a received account carries its "MobilePhone").
    /// </summary>
    public class AffiliatedResponseBase
    {
        /// <summary>
        /// Success and error outcome for each request kind; AccountCreate's error is
        /// AccountAlreadyExist. Token has no entry, so a Token reply other than invalid_token
        /// reaches the lookup below and throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<AffiliatedRequestTypesEnum, (AffiliatedResponseTypesEnum Success, AffiliatedResponseTypesEnum Error)> ResponseTypes = new()
        {
            [AffiliatedRequestTypesEnum.GetAccount] = (AffiliatedResponseTypesEnum.AccountReceived, AffiliatedResponseTypesEnum.AccountNotFound),
            [AffiliatedRequestTypesEnum.SetAccount] = (AffiliatedResponseTypesEnum.SetAccountSuccess, AffiliatedResponseTypesEnum.SetAccountError),
            [AffiliatedRequestTypesEnum.ActivateAccount] = (AffiliatedResponseTypesEnum.AccountActivated, AffiliatedResponseTypesEnum.ActivateAccountError),
            [AffiliatedRequestTypesEnum.DeactivateAccount] = (AffiliatedResponseTypesEnum.AccountDeactivated, AffiliatedResponseTypesEnum.DeactivateAccountError),
            [AffiliatedRequestTypesEnum.DeleteAccount] = (AffiliatedResponseTypesEnum.AccountDeleted, AffiliatedResponseTypesEnum.DeleteAccountError),
            [AffiliatedRequestTypesEnum.AccountCreate] = (AffiliatedResponseTypesEnum.AccountCreated, AffiliatedResponseTypesEnum.AccountAlreadyExist),
            [AffiliatedRequestTypesEnum.Alarm] = (AffiliatedResponseTypesEnum.OperationSucceeded, AffiliatedResponseTypesEnum.OperationFailed)
        };

        public AffiliatedResponseTypesEnum ResponseType { get; set; }

        public static AffiliatedResponseBase ParseResponse(string responseString, AffiliatedRequestTypesEnum requestType)
        {
            // Null or whitespace text becomes an empty object; JObject.Parse throws on malformed
            // text or on a body whose top level is not an object, such as an array.
            var json = string.IsNullOrWhiteSpace(responseString) ? new JObject() : JObject.Parse(responseString);
            // A missing "error" casts to null; an empty string is still not null, so "error": ""
            // counts as a refusal.
            var error = (string)json["error"];
            // Checked before the request kind, so an invalid token gives TokenError for every
            // kind, Token included.
            if (error == "invalid_token")
            {
                return new AffiliatedResponseBase { ResponseType = AffiliatedResponseTypesEnum.TokenError };
            }

            // Only an error-free GetAccount reply becomes the subclass; a GetAccount reply with an
            // error falls through to the table and yields AccountNotFound.
            if (error == null && requestType == AffiliatedRequestTypesEnum.GetAccount)
            {
                return new AffiliatedGetAccountResponseSuccess { MobilePhones = (string)json["MobilePhone"] };
            }

            var types = ResponseTypes[requestType];
            // Example: DeleteAccount with {"error":"x"} gives DeleteAccountError, and with an
            // empty body gives AccountDeleted.
            return new AffiliatedResponseBase { ResponseType = error == null ? types.Success : types.Error };
        }
    }
}
