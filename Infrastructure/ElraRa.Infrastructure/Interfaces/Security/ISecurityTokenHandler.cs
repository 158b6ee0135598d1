/*
 * Security helpers. It encrypts a password to a string and draws a random integer between two
 * bounds. It also issues session tokens for a user, a device, or a phone-number registration
 * attempt.
 */
using ElraRa.Infrastructure.Entites.Security;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.TempToken;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.Security
{
    public interface ISecurityTokenHandler
    {
        string EncryptPassword(string password);
        int GenerateRandomInteger(int minValue, int maxValue);
        SessionToken HandleGenerateToken(IBaseAdlUser adlUser);
        SessionToken HandleGenerateToken(IDeviceAdl device);
        SessionToken HandleGenerateToken(IPhoneNumberRegistrationAttemptData phoneNumberRegistration);
    }
}
