/*
 * Casts a stored int to PanelDeviceTypes; e.g. 0 gives AttendedCollector.
 */
namespace ElraRa.Infrastructure.Enums;

public static class PanelDeviceTypesExt
{
    public static PanelDeviceTypes GetPanelDeviceTypeFromDbValue(int dbValue)
    {
        return (PanelDeviceTypes)dbValue;
    }
}
