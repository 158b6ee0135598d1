// Stands in for MadEyeLog (compile-time weaver): the [LogReturnValue] aspect; nothing is woven.
namespace MadEyeLog
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class LogReturnValueAttribute : Attribute
    {
        public Severity Level { get; set; }
    }
}
