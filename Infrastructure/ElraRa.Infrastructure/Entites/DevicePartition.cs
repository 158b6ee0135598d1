/*
 * Device partitions, numbered 0 to 4 in declaration order.
 */
namespace ElraRa.Infrastructure.Entites
{
    public enum DevicePartition
    {
        Perimeter,
        PartitionType1,
        PartialPerimeter,
        Partition2,
        Partition3
    }
}
