/*
 * Holds configurable password rules and checks a candidate password against them. Validate runs
 * its checks in a fixed order (blank input, then length bounds, then character-group complexity)
 * and returns the first failing code, or Ok. The locking and expiration settings are stored here
 * but are not read by the validation.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;

namespace BL.Credentials.PasswordPolicy
{
    public class PasswordPolicy : PasswordHistoryPolicy, IPasswordPolicy, IPasswordHistoryPolicy, IPasswordPolicyLockingParameters, IPasswordPolicyExpirationData
    {
        #region IPasswordPolicyLockingParameters

        private int _userLockTimeInMinutes;

        public int UserLockTimeInMinutes { get => _userLockTimeInMinutes; set => _userLockTimeInMinutes = value; }
        
        private int _maximumFailedLogins;

        public int MaximumFailedLogins { get => _maximumFailedLogins; set => _maximumFailedLogins = value; }

        #endregion



        #region Others

        private string _name;
        public string Name { get => _name; set => _name = value; }

        #endregion



        #region IPasswordParameters

        private int _passwordMinimumLength;

        public int PasswordMinimumLength { get => _passwordMinimumLength; set => _passwordMinimumLength = value; }

        private int _passwordMaximumLength;
        public int PasswordMaximumLength { get => _passwordMaximumLength; set => _passwordMaximumLength = value; }

        /// <summary>
        /// A match on any single character in the bracket set counts as a symbol. The commas are
        /// part of the set, and ",-." forms a range that covers comma, hyphen and period.
        /// </summary>
        private static readonly Regex RegexSymbols = new Regex("[!,@,#,$,%,^,&,*,?,_,~,-.,(,)]");

        private bool _charGroupsActive;
        public bool CharGroupsActive { get => _charGroupsActive; set => _charGroupsActive = value; }

        private int _charGroupsMinimum;
        public int CharGroupsMinimum { get => _charGroupsMinimum; set => _charGroupsMinimum = value; }

        #endregion


        #region IPasswordPolicyExpirationData

        private int _passwordExpirationDays;
        public int PasswordExpirationDays { get => _passwordExpirationDays; set => _passwordExpirationDays = value; }

        private int _aboutToExpireDays;
        public int AboutToExpireDays { get => _aboutToExpireDays; set => _aboutToExpireDays = value; }

        /// <summary>
        /// Zero or a negative day count turns expiration off.
        /// </summary>
        public bool IsPasswordExpirationActive => PasswordExpirationDays > 0;

        #endregion


        /// <summary>
        /// Both length bounds stay at 0 here. If PasswordMaximumLength is not set before Validate,
        /// every nonblank password returns LengthTooLong.
        /// </summary>
        public PasswordPolicy()
        {
            CharGroupsActive = true;
            CharGroupsMinimum = 3;
        }

        public PasswordPolicyValidationResponseCodes Validate(string newPassword)
        {
            // A whitespace-only password is also treated as undefined and never reaches the length
            // check.
            if (string.IsNullOrWhiteSpace(newPassword)) return PasswordPolicyValidationResponseCodes.UndefinedPassword;

            var validatePasswordLengthResponse = ValidatePasswordLength(newPassword);
            if (validatePasswordLengthResponse != PasswordPolicyValidationResponseCodes.Ok) return validatePasswordLengthResponse;

            if (!ValidateCharGroups(newPassword)) return PasswordPolicyValidationResponseCodes.DoNotMeetComplexityGroupsPolicy;

            return PasswordPolicyValidationResponseCodes.Ok;
        }

        private PasswordPolicyValidationResponseCodes ValidatePasswordLength(string newPassword)
        {
            // Both bounds are inclusive. With min 8 and max 16, lengths 8 and 16 pass and length
            // 17 is too long.
            if (newPassword.Length < PasswordMinimumLength) return PasswordPolicyValidationResponseCodes.LengthTooShort;

            if (newPassword.Length > PasswordMaximumLength) return PasswordPolicyValidationResponseCodes.LengthTooLong;

            return PasswordPolicyValidationResponseCodes.Ok;
        }

        private bool ValidateCharGroups(string newPassword)
        {
            // When groups are disabled, complexity always passes.
            if (!CharGroupsActive) return true;

            List<PasswordPolicyCharGroupsEnum> pcg = [];

            // Each group is added at most once. char.IsLower and char.IsUpper are Unicode-aware,
            // so non-ASCII letters count as well.
            if (newPassword.Any(char.IsDigit)) pcg.Add(PasswordPolicyCharGroupsEnum.Number);

            if (newPassword.Any(char.IsLower)) pcg.Add(PasswordPolicyCharGroupsEnum.Lowercase);

            if (newPassword.Any(char.IsUpper)) pcg.Add(PasswordPolicyCharGroupsEnum.Uppercase);

            if (RegexSymbols.IsMatch(newPassword)) pcg.Add(PasswordPolicyCharGroupsEnum.SpecialChar);

            // "abc123" yields Number and Lowercase (2) and fails the default minimum of 3.
            // "Abc123" adds Uppercase (3) and passes.
            return pcg.Count >= CharGroupsMinimum;
        }
    }
}
