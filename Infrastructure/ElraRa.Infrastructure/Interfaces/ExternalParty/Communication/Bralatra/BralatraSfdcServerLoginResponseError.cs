/*
 * Login failure reply. The constructor presets LoginError; Parse sets Error from the body's
 * "error" or else the status code, and ErrorDescription from "error_description".
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra
{
    public class BralatraSfdcServerLoginResponseError : BralatraSfdcServerResponseBase
    {
        public BralatraSfdcServerLoginResponseError()
        {
            ResponseType = BralatraSfdcServerResponseTypesEnum.LoginError;
        }

        public string Error { get; set; }
        public string ErrorDescription { get; set; }
    }
}
