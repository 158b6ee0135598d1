namespace ElraRa.Infrastructure.Attributes
{
    /// <summary>
    /// The [ReportExceptionsAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class ReportExceptionsAspectAttribute : Attribute
    {
        public ErrorStrategy ErrorStrategy { get; set; }
    }
}
