/*
 * Time zone command origin enum; Center is the only member, valued 0.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum TimeZoneCommandOriginType
    {
        Center
    }
}
