/*
 * Settable holder of Twilio settings. CallbackEventStatusOptionsList starts null, so readers must
 * set it or null-check it before use.
 */
namespace ElraRa.Infrastructure.Interfaces.Vendors;

public class TwilioSettings : ITwilioSettings
{
    public int TwilioTokenExpirationInMinutes { get; set; }
    public string TwilioAccountSid { get; set; }
    public string TwilioApplicationSid { get; set; }
    public string TwilioStatusCallback { get; set; }
    public List<CallbackEventStatusOptions> CallbackEventStatusOptionsList { get; set; }
}
