/*
 * Holds a VoIP token and its expiry time, null when unset.
 */
namespace ElraRa.Infrastructure.ExternalParties.Twilio
{
    public class TokenDetails
    {
        public string VoipToken { get; set; }
        public DateTime? VoipTokenExpiration { get; set; }
    }
}
