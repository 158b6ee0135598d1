namespace ElraRa.Infrastructure.Tracing
{
    /// <summary>
    /// The [TraceAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TraceAspectAttribute : Attribute
    {
        public string Parameters { get; set; }
    }
}
