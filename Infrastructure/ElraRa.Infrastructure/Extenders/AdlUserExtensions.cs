/*
 * Reads stored user values: caregiver type text and password-expiry state ints.
 */
using System;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Extenders
{
    /// <summary>Reads user values stored as text or numbers.</summary>
    public static class AdlUserExtensions
    {
        public static bool IsCareGiverType(string value, CareGiverType careGiverType)
        {
            // Trims and ignores case, so padded or lowercase text still matches the member name; a
            // null value never matches.
            return string.Equals(value?.Trim(), careGiverType.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Plain cast, so an int with no named member passes through as an unnamed value.
        /// </summary>
        public static UserPasswordExpiredStateEnum GetValueFromDbValue(this int value)
        {
            return (UserPasswordExpiredStateEnum)value;
        }
    }
}
