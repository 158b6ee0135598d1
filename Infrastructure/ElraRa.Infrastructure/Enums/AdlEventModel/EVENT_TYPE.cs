/*
 * Event type enum with one member, EVENT_ALERT_PERSIST, valued 0.
 */
namespace ElraRa.Infrastructure.Enums.AdlEventModel
{
    public enum EVENT_TYPE
    {
        EVENT_ALERT_PERSIST
    }
}
