/*
 * Panel details: account, device type, two serial numbers, version, SIM number, a device-sync
 * support flag, communication module configuration and a DTMF code.
 */
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.PanelInformation;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IFreePanelInfo
    {
        string Account { get; set; }
        PanelDeviceTypes PanelDeviceType { get; set; }
        string SerialNum { get; set; }
        string SerialNumCustomer { get; set; }
        string Version { get; set; }
        string SimNumber { get; set; }
        bool SupportDeviceSync { get; set; }
        IPanelConfigurationCommunicationModule CommunicationModules { get; set; }
        string DTMFCode { get; set; }
    }
}
