/*
 * Contract for a device added to an account: serial number, device and hardware type, application
 * type, mobile device id, metadata, label, and the object numbers of the panel and user it is
 * connected to.
 */
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Interfaces.Notification;

namespace ElraRa.Infrastructure.Interfaces.Api
{
    public interface IAccountDevice
    {
        string SerialNumber { get; set; }
        AdlDeviceTypeEnum DeviceType { get; set; }
        AdlHardwareDeviceTypeEnum HardwareDeviceType { get; set; }
        string ApplicationType { get; set; }
        string MobileDeviceId { get; set; }
        ContextMetaDataDto MetaData { get; set; }
        string Label { get; set; }
        int PanelObjectNumberConnected { get; set; }
        int UserObjectNumberConnected { get; set; }
    }
}
