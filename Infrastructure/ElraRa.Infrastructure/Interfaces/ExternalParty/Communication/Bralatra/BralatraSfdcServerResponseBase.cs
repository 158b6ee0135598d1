/*
 * Turns a raw SFDC reply into a typed response chosen by request kind and HTTP status.
 * ParseResponse parses the body, treating blank text as an empty object, passes it to Parse, and
 * then stores the raw text on whatever comes back, so every result, errors included, keeps
 * OriginalResponse. Parse applies its checks in a fixed order: a 401 first, then an array body,
 * then an error field or status, and only after that the per-kind success.
 */
using System.Net;
using Newtonsoft.Json.Linq;

namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra
{
    /// <summary>
    /// A reply of the SFDC service. 401 on a call made with a token means the token is no longer valid; a JSON array
    /// is the service's list of errors; otherwise an "error" field or a failure status is the request's own error and
    /// anything else its success.
    /// </summary>
    public class BralatraSfdcServerResponseBase
    {
        public BralatraSfdcServerResponseTypesEnum ResponseType { get; set; }
        public string OriginalResponse { get; set; }

        public override string ToString() => $"{ResponseType}: {OriginalResponse}";

        public static BralatraSfdcServerResponseBase ParseResponse(BralatraSfdcServerRequestTypesEnum requestType, string responseString, HttpStatusCode? statusCode = default)
        {
            // JToken.Parse, unlike JObject.Parse, accepts a top-level array, which Parse needs in
            // order to recognise error lists; malformed text throws here.
            var json = string.IsNullOrWhiteSpace(responseString) ? new JObject() : JToken.Parse(responseString);
            var response = Parse(requestType, json, statusCode);
            // Set after Parse, so the raw text is kept whichever subclass is returned.
            response.OriginalResponse = responseString;
            return response;
        }

        private static BralatraSfdcServerResponseBase Parse(BralatraSfdcServerRequestTypesEnum requestType, JToken json, HttpStatusCode? statusCode)
        {
            // Checked before the body: a 401 on Login or ResetPassword becomes
            // UnauthorizedInvalidToken whatever the body holds, while an OAuth 401 falls through
            // and, with no "error" field, becomes an OAuth error whose Error is "Unauthorized".
            if (statusCode == HttpStatusCode.Unauthorized && requestType != BralatraSfdcServerRequestTypesEnum.Oauth)
            {
                return new BralatraSfdcServerResponseBase { ResponseType = BralatraSfdcServerResponseTypesEnum.UnauthorizedInvalidToken };
            }

            if (json is JArray errors)
            {
                // Example: [{"message":"a"},{"message":"b"}] gives "a; b"; an element without
                // "message" adds an empty entry between the separators.
                return new BralatraSfdcServerResponseGeneralError { ErrorDescription = string.Join("; ", errors.Select(e => (string)e["message"])) };
            }

            // When the body has no "error", any non-null status becomes the error text, even 200
            // (as "OK"), so a reply is treated as success only when statusCode is null and the
            // body has no "error".
            var error = (string)json["error"] ?? statusCode?.ToString();
            switch (requestType)
            {
                case BralatraSfdcServerRequestTypesEnum.Oauth:
                    var token = (string)json["access_token"];
                    // A body without access_token still fails, with Error "no access_token" when
                    // neither the body nor the status gave an error.
                    return error != null || token == null
                        ? new BralatraSfdcServerOauthResponseError { Error = error ?? "no access_token", ErrorDescription = (string)json["error_description"] }
                        : new BralatraSfdcServerOauthResponseSuccess { Token = token };
                case BralatraSfdcServerRequestTypesEnum.Login:
                    return error != null
                        ? new BralatraSfdcServerLoginResponseError { Error = error, ErrorDescription = (string)json["error_description"] }
                        : json.ToObject<BralatraSfdcServerLoginResponseSuccess>();
                default:
                    // Covers every request kind other than Oauth and Login, which in the enum
                    // means ResetPassword.
                    return error != null
                        ? new BralatraSfdcServerResetPasswordResponseError { Message = (string)json["message"] ?? error }
                        : new BralatraSfdcServerResponseBase { ResponseType = BralatraSfdcServerResponseTypesEnum.ResetPasswordSuccess };
            }
        }
    }
}
