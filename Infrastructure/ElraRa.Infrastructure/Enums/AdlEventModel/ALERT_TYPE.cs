/*
 * Alert type enum with one member, TYPE_TECHNICAL, valued 0.
 */
namespace ElraRa.Infrastructure.Enums.AdlEventModel
{
    public enum ALERT_TYPE
    {
        TYPE_TECHNICAL
    }
}
