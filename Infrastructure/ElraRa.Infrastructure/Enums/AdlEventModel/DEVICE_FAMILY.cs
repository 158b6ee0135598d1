/*
 * Device family enum with a single member, RAD, valued 0.
 */
namespace ElraRa.Infrastructure.Enums.AdlEventModel
{
    public enum DEVICE_FAMILY
    {
        RAD
    }
}
