/*
 * Battery events: BATTERY_TROUBLE is 0, BATTERY_RESTORE is 1.
 */
namespace ElraRa.Infrastructure.Enums.AdlEventModel
{
    public enum EHCP_EVENT
    {
        BATTERY_TROUBLE,
        BATTERY_RESTORE
    }
}
