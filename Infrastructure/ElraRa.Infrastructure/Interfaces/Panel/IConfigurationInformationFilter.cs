/*
 * Criteria for looking up panel configuration information: a version string, an optional service
 * package id and a panel device type.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IConfigurationInformationFilter
    {
        string Version { get; set; }
        int? ServicePackageId { get; set; }
        PanelDeviceTypes PanelDeviceType { get; set; }
    }
}
