/*
 * Twilio settings: token lifetime in minutes, account and application SIDs, a status callback
 * string, and a list of callback event statuses.
 */
namespace ElraRa.Infrastructure.Interfaces.Vendors;

public interface ITwilioSettings
{
    int TwilioTokenExpirationInMinutes { get; set; }
    string TwilioAccountSid { get; set; }
    string TwilioApplicationSid { get; set; }
    string TwilioStatusCallback { get; set; }
    List<CallbackEventStatusOptions> CallbackEventStatusOptionsList { get; set; }
}
