/*
 * Descriptive fields of a device: label, raw id, serial number and an optional hardware type from
 * the Adl enums.
 */
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IDeviceDetails
    {
        string DeviceLabel { get; set; }
        string DeviceRawId { get; set; }
        string DeviceSerialNumber { get; set; }
        AdlHardwareDeviceTypeEnum? HardwareDeviceType { get; set; }
    }
}
