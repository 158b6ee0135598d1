using Newtonsoft.Json.Linq;

namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.IxbeNex
{
    /// <summary>The token reply: an "error" field is an error, otherwise the user's email and the token's lifetime.</summary>
    public abstract class IxbeNexServerResponseBase
    {
        public abstract IxbeNexServerResponseTypesEnum ResponseType { get; }

        public static IxbeNexServerResponseBase ParseResponse(string responseString)
        {
            var json = JObject.Parse(responseString);
            if (json["error"] != null)
            {
                return new IxbeNexServerResponseError { Error = (string)json["error"], ErrorDescription = (string)json["error_description"] };
            }

            return new IxbeNexServerResponseSuccess { UserEmail = (string)json["email"], TokenExpiration = (int)json["expires_in"] };
        }
    }
}
