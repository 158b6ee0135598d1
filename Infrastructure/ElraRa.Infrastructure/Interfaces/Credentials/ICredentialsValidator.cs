/*
 * Checks a user name and password, with an optional panel id and extra input, and returns a
 * CredentialsValidationResult.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials
{
    public interface ICredentialsValidator
    {
        CredentialsValidationResult ValidateCredentials(string userName, string password, int? panelId, CredentialsValidationInput inputParameters);
    }
}
