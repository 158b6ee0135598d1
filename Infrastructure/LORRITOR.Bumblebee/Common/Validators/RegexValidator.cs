/*
 * Tests the ToString text of any value, not only strings. Regex.IsMatch succeeds on a match
 * anywhere in the text unless the pattern anchors itself.
 */
using System.Text.RegularExpressions;

namespace LORRITOR.Bumblebee.Common.Validators
{
    /// <summary>
    /// A string matching the pattern; null fails.
    /// </summary>
    public class RegexValidator : PropertyValidator
    {
        private readonly string _pattern;

        public RegexValidator(string pattern)
        {
            _pattern = pattern;
        }

        public override bool Validate(object value)
        {
            return value != null && Regex.IsMatch(value.ToString(), _pattern);
        }
    }
}
