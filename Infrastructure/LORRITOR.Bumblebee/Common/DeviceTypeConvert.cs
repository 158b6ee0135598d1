using ElraRa.Infrastructure.Entites;
using LORRITOR.Bumblebee.Common.Types;

namespace LORRITOR.Bumblebee.Common
{
    /// <summary>
    /// Maps a server device type to the panel's device type code.
    /// </summary>
    public static class DeviceTypeConvert
    {
        public static PanelDeviceType ToPanelDeviceType(DeviceType type)
        {
            return (PanelDeviceType)(int)type;
        }
    }
}
