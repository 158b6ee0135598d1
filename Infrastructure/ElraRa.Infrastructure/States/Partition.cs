/*
 * One member, None, which is the default value 0.
 */
namespace ElraRa.Infrastructure.States
{
    public enum Partition
    {
        None
    }
}
