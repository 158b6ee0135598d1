/*
 * Its only named member, None, has the value zero.
 */
namespace LORRITOR.Bumblebee.Common.Types
{
    public enum UniversalTransmitterDeviceType
    {
        None
    }
}
