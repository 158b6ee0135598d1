namespace ElraRa.Infrastructure.Logging
{
    /// <summary>
    /// The [UnhandleException] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class UnhandleExceptionAttribute : Attribute
    {
    }
}
