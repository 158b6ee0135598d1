// Stands in for MadEyeLog (compile-time weaver): the [ExceptionShield] aspect; nothing is woven.
namespace MadEyeLog
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExceptionShieldAttribute : Attribute
    {
        public ExceptionShieldAttribute()
        {
        }

        public ExceptionShieldAttribute(ExceptionAction action)
        {
            Action = action;
        }

        public ExceptionAction Action { get; }
    }
}
