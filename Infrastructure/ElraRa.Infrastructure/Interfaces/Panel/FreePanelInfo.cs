/*
 * Details of a free panel: account, device type, device and customer serial numbers, version, SIM
 * number, a device-sync flag, its communication modules and a DTMF code.
 */
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.PanelInformation;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public class FreePanelInfo : IFreePanelInfo
    {
        public string Account { get; set; }
        public PanelDeviceTypes PanelDeviceType { get; set; }
        public string SerialNum { get; set; }
        public string SerialNumCustomer { get; set; }
        public string Version { get; set; }
        public string SimNumber { get; set; }
        public bool SupportDeviceSync { get; set; }
        public IPanelConfigurationCommunicationModule CommunicationModules { get; set; }
        public string DTMFCode { get; set; }
    }
}
