/*
 * A BaseServerException built only from a message; adds no members.
 */
namespace ElraRa.Infrastructure.Exceptions
{
    public class AuthorizationException : BaseServerException
    {
        public AuthorizationException(string message) : base(message)
        {
        }
    }
}
