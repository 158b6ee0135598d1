using ElraRa.Infrastructure.Enums.AdlEventModel;

namespace ElraRa.Infrastructure.Enums.Adl
{
    public static class DeviceTypeExtention
    {
        /// <summary>
        /// The activity type of the same name, or NotDefined when there is none.
        /// </summary>
        public static ActvtTypes ToActvtTypes(this AdlDeviceTypeEnum deviceType) => Enum.TryParse(deviceType.ToString(), out ActvtTypes actvtType) ? actvtType : ActvtTypes.NotDefined;

        /// <summary>
        /// The base device type named like the hardware type, or null when there is none.
        /// </summary>
        public static DEVICE_TYPE? GetBaseDeviceType(ActvtTypes actvtType, AdlHardwareDeviceTypeEnum hardwareDeviceType) => Enum.TryParse(hardwareDeviceType.ToString(), out DEVICE_TYPE baseDeviceType) ? baseDeviceType : null;
    }
}
