namespace ElraRa.Infrastructure.AOP
{
    /// <summary>
    /// The [ExceptionHandlerAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExceptionHandlerAspectAttribute : Attribute
    {
    }
}
