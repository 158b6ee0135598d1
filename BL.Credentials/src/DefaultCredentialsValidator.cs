/*
 * A fallback validator that ignores every input and answers InvalidCredentials, so any login
 * routed to it is refused.
 */
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Credentials;
using ElraRa.Infrastructure.JsonEntities;

namespace BL.Credentials
{
    internal class DefaultCredentialsValidator : CredentialsValidatorBase
    {
        public override CredentialsValidationResult ValidateCredentials(string userName, string password, int? panelId, CredentialsValidationInput inputParameters)
        {
            return new CredentialsValidationResult
            {
                Response = ResponseCode.InvalidCredentials
            };
        }
    }
}
