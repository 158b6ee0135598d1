/*
 * Panel device types; AttendedCollector is the only member, valued 0.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum PanelDeviceTypes
    {
        AttendedCollector
    }
}
