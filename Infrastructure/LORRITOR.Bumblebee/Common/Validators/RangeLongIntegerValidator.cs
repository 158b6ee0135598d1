namespace LORRITOR.Bumblebee.Common.Validators
{
    /// <summary>
    /// A long within [minimum, maximum]; null fails.
    /// </summary>
    public class RangeLongIntegerValidator : RangeIntegerValidator
    {
        public RangeLongIntegerValidator(long minimum, long maximum) : base(minimum, maximum)
        {
        }
    }
}
