/*
 * Server and panel clock readings, each as local time and as UTC.
 */
namespace ElraRa.Infrastructure.Entites.TimeZone;

public class TimeInfo
{
    public DateTime ServerTime { get; set; }

    public DateTime ServerUtcTime { get; set; }

    public DateTime PanelTime { get; set; }

    public DateTime PanelUtcTime { get; set; }
}
