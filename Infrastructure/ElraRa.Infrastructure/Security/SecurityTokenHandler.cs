/*
 * Implements ISecurityTokenHandler with .NET cryptography. The three HandleGenerateToken overloads
 * ignore their argument and share GenerateToken, so every token comes from the same random source
 * whatever it is issued for.
 */
using System.Security.Cryptography;
using System.Text;
using ElraRa.Infrastructure.Entites.Security;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Security;
using ElraRa.Infrastructure.Interfaces.TempToken;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Security
{
    /// <summary>
    /// Passwords are kept as the hex SHA-256 of their UTF-8 text; session tokens are 32 random bytes in hex.
    /// </summary>
    public class SecurityTokenHandler : ISecurityTokenHandler
    {
        public string EncryptPassword(string password)
        {
            // Convert.ToHexString gives 64 uppercase characters, and equal passwords give equal
            // strings, which lets a stored value be compared with a newly hashed one. A null
            // password throws ArgumentNullException.
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(password)));
        }

        public int GenerateRandomInteger(int minValue, int maxValue)
        {
            // maxValue is exclusive, so (1, 7) yields 1 through 6; a minValue not below maxValue
            // throws ArgumentException.
            return RandomNumberGenerator.GetInt32(minValue, maxValue);
        }

        public SessionToken HandleGenerateToken(IBaseAdlUser adlUser) => GenerateToken();

        public SessionToken HandleGenerateToken(IDeviceAdl device) => GenerateToken();

        public SessionToken HandleGenerateToken(IPhoneNumberRegistrationAttemptData phoneNumberRegistration) => GenerateToken();

        private static SessionToken GenerateToken()
        {
            // The 32 random bytes become 64 uppercase hex characters.
            return new SessionToken { Token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)) };
        }
    }
}
