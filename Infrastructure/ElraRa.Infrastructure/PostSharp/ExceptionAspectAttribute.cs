namespace ElraRa.Infrastructure.PostSharp
{
    /// <summary>
    /// The [ExceptionAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ExceptionAspectAttribute : Attribute
    {
    }
}
