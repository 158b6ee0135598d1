/*
 * Failure reply for the default branch of Parse; Message takes the body's "message" field, or else
 * the error text.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra
{
    public class BralatraSfdcServerResetPasswordResponseError : BralatraSfdcServerResponseBase
    {
        public BralatraSfdcServerResetPasswordResponseError()
        {
            ResponseType = BralatraSfdcServerResponseTypesEnum.ResetPasswordError;
        }

        public string Message { get; set; }
    }
}
