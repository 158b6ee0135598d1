using ElraRa.Infrastructure.States;

namespace LORRITOR.Bumblebee.Events.ECOP.Protocol
{
    /// <summary>
    /// The armed partitions of a panel as the partition of the panel's own (fake) device.
    /// </summary>
    public static class PartitionConverter
    {
        /// <summary>
        /// A value that is no single known partition (a combination or an unknown number) is None.
        /// </summary>
        public static Partition ToFakeDevicePartition(Partition fullPartition)
        {
            return Enum.IsDefined(typeof(Partition), fullPartition) ? fullPartition : Partition.None;
        }
    }
}
