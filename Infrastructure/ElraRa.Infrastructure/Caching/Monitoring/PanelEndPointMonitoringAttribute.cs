namespace ElraRa.Infrastructure.Caching.Monitoring
{
    /// <summary>
    /// The [PanelEndPointMonitoring] aspect; nothing is woven.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class PanelEndPointMonitoringAttribute : Attribute
    {
    }
}
