/*
 * OAuth failure reply. The constructor presets OauthError; Error holds the body's "error", the
 * status code, or "no access_token", and ErrorDescription holds "error_description".
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra
{
    public class BralatraSfdcServerOauthResponseError : BralatraSfdcServerResponseBase
    {
        public BralatraSfdcServerOauthResponseError()
        {
            ResponseType = BralatraSfdcServerResponseTypesEnum.OauthError;
        }

        public string Error { get; set; }
        public string ErrorDescription { get; set; }
    }
}
