/*
 * A device's label, raw id and serial number, with an optional hardware device type.
 */
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class DeviceDetails : IDeviceDetails
    {
        public string DeviceLabel { get; set; }
        public string DeviceRawId { get; set; }
        public string DeviceSerialNumber { get; set; }
        public AdlHardwareDeviceTypeEnum? HardwareDeviceType { get; set; }
    }
}
