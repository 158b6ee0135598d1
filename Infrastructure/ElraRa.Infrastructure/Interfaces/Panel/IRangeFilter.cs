/*
 * A numeric range whose upper bound To may be left null.
 */
namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IRangeFilter
    {
        long From { get; set; }
        long? To { get; set; }
    }
}
