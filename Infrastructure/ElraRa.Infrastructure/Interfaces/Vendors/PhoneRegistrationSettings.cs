/*
 * Settable holder of the integer phone registration limits for PIN codes, retries and temporary
 * tokens. All seven start at zero and nothing checks their range, so a setting left unassigned is
 * read as zero.
 */
namespace ElraRa.Infrastructure.Interfaces.Vendors;

public class PhoneRegistrationSettings : IPhoneRegistrationSettings
{
    public int PinCodeExpireInMinutes { get; set; }
    public int PinCodeLength { get; set; }
    public int MaxRetryCount { get; set; }
    public int IntervalMinutesForResetCounter { get; set; }
    public int PinCodeMaximumRetriesAllowed { get; set; }
    public int MinimumIntervalInMinutesBetweenRetries { get; set; }
    public int TempTokenExpirationMinutes { get; set; }
}
