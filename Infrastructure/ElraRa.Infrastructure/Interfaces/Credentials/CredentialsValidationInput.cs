/*
 * Input for a credentials check; GetInstance returns a new object with CheckPanelConnection set to
 * false.
 */
namespace ElraRa.Infrastructure.Interfaces.Credentials
{
    public class CredentialsValidationInput
    {
        public bool CheckPanelConnection { get; set; }

        public static CredentialsValidationInput GetInstance() => new CredentialsValidationInput();
    }
}
