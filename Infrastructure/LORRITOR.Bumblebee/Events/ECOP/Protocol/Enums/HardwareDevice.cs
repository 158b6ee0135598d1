/*
 * Declares no named members, so only cast numbers such as zero exist.
 */
namespace LORRITOR.Bumblebee.Events.ECOP.Protocol.Enums
{
    public enum HardwareDevice
    {
    }
}
