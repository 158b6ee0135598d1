using ElraRa.Infrastructure.Interfaces.Credentials;
using ElraRa.Infrastructure.JsonEntities;

namespace LORRITOR.API.Service.Facade
{
    /// <summary>
    /// The outcome of a credentials check with the validator's result.
    /// </summary>
    public class ServersResult
    {
        public ResponseCode Response { get; set; }

        public CredentialsValidationResult Value { get; set; }

        public static ServersResult Build(CredentialsValidationResult credentialsValidationResult, ResponseCode response)
        {
            return new ServersResult { Response = response, Value = credentialsValidationResult };
        }
    }
}
