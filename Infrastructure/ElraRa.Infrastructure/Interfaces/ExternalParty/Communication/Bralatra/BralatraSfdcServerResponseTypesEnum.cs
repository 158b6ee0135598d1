/*
 * The reply kinds a Bralatra SFDC response can be tagged with: success and error pairs for OAuth,
 * login and password reset, plus an invalid-token case and a general error.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra
{
    public enum BralatraSfdcServerResponseTypesEnum
    {
        OauthSuccess,
        OauthError,
        LoginSuccess,
        LoginError,
        ResetPasswordSuccess,
        ResetPasswordError,
        UnauthorizedInvalidToken,
        GeneralError
    }
}
