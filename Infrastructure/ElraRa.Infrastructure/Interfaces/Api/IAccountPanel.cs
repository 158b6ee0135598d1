/*
 * Contract for a panel in an account: serial number, device type, service package id, DTMF code
 * and an object number.
 */
using ElraRa.Infrastructure.Enums;
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.Infrastructure.Interfaces.Api
{
    public interface IAccountPanel
    {
        string SerialNumber { get; set; }
        PanelDeviceTypes PanelDeviceType { get; set; }
        PanelServicePackages PanelServicePackageId { get; set; }
        string DtmfCode { get; set; }
        int PanelObjectNumber { get; set; }
    }
}
