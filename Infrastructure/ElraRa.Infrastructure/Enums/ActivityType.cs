/*
 * Declares an empty activity enum, the type of ActivityStatusDeviceDetails.ActivityTyp.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum ActivityType
    {
    }
}
