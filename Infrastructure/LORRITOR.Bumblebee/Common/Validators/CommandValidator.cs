using System.ComponentModel.DataAnnotations;

namespace LORRITOR.Bumblebee.Common.Validators
{
    /// <summary>
    /// [CustomValidation] of a nested object: its own data annotations must pass.
    /// </summary>
    public static class CommandValidator
    {
        public static ValidationResult Validate(object value, ValidationContext context)
        {
            if (value == null)
            {
                return new ValidationResult(context.MemberName + " is required.");
            }
            var results = new List<ValidationResult>();
            return Validator.TryValidateObject(value, new ValidationContext(value), results, true) ? ValidationResult.Success : results[0];
        }
    }
}
