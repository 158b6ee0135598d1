/*
 * A BaseServerException for external sign-in failures, created with or without a message; Response
 * and AdditionalDetails are inherited.
 */
namespace ElraRa.Infrastructure.Exceptions.ExternalParty
{
    public class ExternalPartyAuthenticationException : BaseServerException
    {
        public ExternalPartyAuthenticationException()
        {
        }

        public ExternalPartyAuthenticationException(string message) : base(message)
        {
        }
    }
}
