// Stands in for MadEyeLog (compile-time weaver): what a shielded method does with an exception.
namespace MadEyeLog
{
    public enum ExceptionAction
    {
        ReturnDefaultValue
    }
}
