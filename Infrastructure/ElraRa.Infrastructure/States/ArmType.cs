/*
 * Arming types, with Full as the default value 0.
 */
namespace ElraRa.Infrastructure.States
{
    public enum ArmType
    {
        Full,
        Disarmed,
        Partial
    }
}
