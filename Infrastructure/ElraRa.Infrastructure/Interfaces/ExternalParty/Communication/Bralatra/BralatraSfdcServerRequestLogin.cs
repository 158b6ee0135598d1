/*
 * Login request body; ToJsonRequestBody serializes only UserName and Password, as
 * {"UserName":…,"Password":…}, so Url, Token and Data stay out of the body.
 */
using Newtonsoft.Json;

namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra
{
    public class BralatraSfdcServerRequestLogin : BralatraSfdcServerRequestBase
    {
        public override BralatraSfdcServerRequestTypesEnum RequestType => BralatraSfdcServerRequestTypesEnum.Login;
        public string UserName { get; set; }
        public string Password { get; set; }

        public string ToJsonRequestBody() => JsonConvert.SerializeObject(new { UserName, Password });
    }
}
