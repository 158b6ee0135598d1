/*
 * Input to Bralatra SFDC sign-in: a user name and a password, both plain strings.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.Bralatra
{
    public class ExternalPartyCredentialsHandlerInputParametersBralatraSfdcDto
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
