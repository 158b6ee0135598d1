/*
 * One panel row of a search result, with vendor, service package, communication modules and other
 * fields as display strings, plus device type and communication status enums.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelsDetailsSearchResultPanelData
    {
        int Id { get; set; }
        string Vendor { get; set; }
        string Account { get; set; }
        string SerialNumber { get; set; }
        string ServicePackage { get; set; }
        PanelDeviceTypes PanelDeviceType { get; set; }
        string UserName { get; set; }
        string MobilePhoneNumber { get; set; }
        string Version { get; set; }
        string CommunicationModules { get; set; }
        CommunicationStatusEnum Status { get; set; }
    }
}
