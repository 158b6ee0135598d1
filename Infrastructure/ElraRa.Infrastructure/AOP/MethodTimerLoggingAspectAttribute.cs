namespace ElraRa.Infrastructure.AOP
{
    /// <summary>
    /// The [MethodTimerLoggingAspect] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class MethodTimerLoggingAspectAttribute : Attribute
    {
        public string ReportMessenge { get; set; }

        public MethodTimerReportProperties ReportProperties { get; set; }
    }
}
