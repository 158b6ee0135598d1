namespace ElraRa.Infrastructure.Infrastructure.Aspects
{
    /// <summary>
    /// The [MeasurePerformanceAndLog] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class MeasurePerformanceAndLogAttribute : Attribute
    {
    }
}
