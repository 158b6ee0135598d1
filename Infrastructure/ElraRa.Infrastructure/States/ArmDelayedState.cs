/*
 * A two-value switch, with Off as the default value 0.
 */
namespace ElraRa.Infrastructure.States
{
    public enum ArmDelayedState
    {
        Off,
        On
    }
}
