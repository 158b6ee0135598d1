/*
 * OAuth success reply. The constructor presets OauthSuccess, and Token holds the "access_token"
 * value, which Parse uses only when it is not null and no error was found.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra
{
    public class BralatraSfdcServerOauthResponseSuccess : BralatraSfdcServerResponseBase, IBralatraSfdcServerOauthValues
    {
        public BralatraSfdcServerOauthResponseSuccess()
        {
            ResponseType = BralatraSfdcServerResponseTypesEnum.OauthSuccess;
        }

        public string Token { get; set; }
    }
}
