/*
 * Holds two mutable password-history settings, an on/off flag and a generation count, behind
 * IPasswordHistoryPolicy.
 */
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;

namespace BL.Credentials.PasswordPolicy
{
    public class PasswordHistoryPolicy : IPasswordHistoryPolicy
    {
        /// <summary>
        /// Unset fields default to false and 0.
        /// </summary>
        private bool _isHistoryActive;
        private int _numOfGenerations;

        public bool IsHistoryActive { get => _isHistoryActive; set => _isHistoryActive = value; }

        /// <summary>
        /// Accepts any int, including zero or negatives, without validation.
        /// </summary>
        public int NumOfGenerations { get => _numOfGenerations; set => _numOfGenerations = value; }
    }
}
