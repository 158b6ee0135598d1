/*
 * Password-reset request body; ToJsonRequestBody serializes only UserId and Password, so Url,
 * Token and Data stay out of the body.
 */
using Newtonsoft.Json;

namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra
{
    public class BralatraSfdcServerRequestResetPassword : BralatraSfdcServerRequestBase
    {
        public override BralatraSfdcServerRequestTypesEnum RequestType => BralatraSfdcServerRequestTypesEnum.ResetPassword;
        public string UserId { get; set; }
        public string Password { get; set; }

        public string ToJsonRequestBody() => JsonConvert.SerializeObject(new { UserId, Password });
    }
}
