// Stands in for MadEyeLog (compile-time weaver): log levels.
namespace MadEyeLog
{
    public enum Severity
    {
        None
    }
}
