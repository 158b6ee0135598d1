/*
 * Wraps a session token string as its single property.
 */
namespace ElraRa.Infrastructure.Entites.Security
{
    public class SessionToken
    {
        public string Token { get; set; }
    }
}
