/*
 * Phone registration limits: PIN code length and expiry, retry counts, and the intervals in
 * minutes for retries, counter reset and temporary token expiry.
 */
namespace ElraRa.Infrastructure.Interfaces.Vendors;

public interface IPhoneRegistrationSettings
{
    int PinCodeExpireInMinutes { get; set; }
    int PinCodeLength { get; set; }
    int MaxRetryCount { get; set; }
    int IntervalMinutesForResetCounter { get; set; }
    int PinCodeMaximumRetriesAllowed { get; set; }
    int MinimumIntervalInMinutesBetweenRetries { get; set; }
    int TempTokenExpirationMinutes { get; set; }
}
