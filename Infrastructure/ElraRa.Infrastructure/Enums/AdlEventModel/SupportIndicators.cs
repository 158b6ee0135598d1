/*
 * Combinable hardware support bits; e.g. 3 is ImprovedAudio plus NewBqPowerSupply.
 */
namespace ElraRa.Infrastructure.Enums.AdlEventModel
{
    [Flags]
    public enum SupportIndicators
    {
        ImprovedAudio = 1,
        NewBqPowerSupply = 2,
        NewRfPowerAmplifier = 4
    }
}
