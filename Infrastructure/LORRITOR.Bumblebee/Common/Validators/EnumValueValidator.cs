namespace LORRITOR.Bumblebee.Common.Validators
{
    /// <summary>
    /// A value that is a defined member of the enum; null fails.
    /// </summary>
    public class EnumValueValidator : PropertyValidator
    {
        private readonly Type _enumType;

        public EnumValueValidator(Type enumType)
        {
            _enumType = enumType;
        }

        public override bool Validate(object value)
        {
            return value != null && Enum.IsDefined(_enumType, Convert.ChangeType(value, Enum.GetUnderlyingType(_enumType)));
        }
    }
}
