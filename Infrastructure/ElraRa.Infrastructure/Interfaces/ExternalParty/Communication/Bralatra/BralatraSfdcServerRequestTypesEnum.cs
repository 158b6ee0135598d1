/*
 * SFDC request kinds; BralatraSfdcServerResponseBase.Parse treats every kind other than Oauth and
 * Login as a password reset.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra
{
    public enum BralatraSfdcServerRequestTypesEnum
    {
        Oauth,
        Login,
        ResetPassword
    }
}
