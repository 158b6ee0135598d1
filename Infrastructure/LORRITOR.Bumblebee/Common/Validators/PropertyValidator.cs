namespace LORRITOR.Bumblebee.Common.Validators
{
    /// <summary>
    /// A check on one property's value; false rejects it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public abstract class PropertyValidator : Attribute
    {
        public abstract bool Validate(object value);
    }
}
