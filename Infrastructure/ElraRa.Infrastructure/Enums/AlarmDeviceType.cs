/*
 * Alarm device kinds from Fire (0) to Other (4).
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum AlarmDeviceType
    {
        Fire,
        Flood,
        Gas,
        Temperature,
        Other
    }
}
