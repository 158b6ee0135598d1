/*
 * Passes a value whose long conversion lies inside any of the inclusive bound pairs given. The
 * four-bound form accepts a value in either range.
 */
namespace LORRITOR.Bumblebee.Common.Validators
{
    /// <summary>
    /// An integer within [minimum, maximum] or, when given, within [minimum2, maximum2]; null fails.
    /// </summary>
    public class RangeIntegerValidator : PropertyValidator
    {
        /// <summary>
        /// Holds the bounds in pairs: each even index is a minimum and the next index is its
        /// maximum. A pair whose minimum exceeds its maximum matches nothing.
        /// </summary>
        private readonly long[] _ranges;

        public RangeIntegerValidator(long minimum, long maximum)
        {
            _ranges = new[] { minimum, maximum };
        }

        public RangeIntegerValidator(long minimum, long maximum, long minimum2, long maximum2)
        {
            _ranges = new[] { minimum, maximum, minimum2, maximum2 };
        }

        public override bool Validate(object value)
        {
            if (value == null)
            {
                return false;
            }
            // A value that is not numeric makes Convert.ToInt64 throw instead of failing the
            // check.
            var number = Convert.ToInt64(value);
            for (var i = 0; i < _ranges.Length; i += 2)
            {
                // With ranges 1-10 and 20-30, 25 passes on the second pair and 15 passes on
                // neither.
                if (number >= _ranges[i] && number <= _ranges[i + 1])
                {
                    return true;
                }
            }
            return false;
        }
    }
}
