namespace ElraRa.Infrastructure.AOP
{
    /// <summary>
    /// The [HandledExceptions] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class HandledExceptionsAttribute : Attribute
    {
    }
}
