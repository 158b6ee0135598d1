/*
 * Criteria for PanelSearch: vendor, group, panel and service package id arrays, device types, a
 * user name, numeric ranges for account, serial, mobile phone and version numbers, communication
 * modules and statuses.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelSearchFilter
    {
        int[] UserVendorIds { get; set; }
        int[] Groups { get; set; }
        int[] Vendors { get; set; }
        List<IRangeFilter> AccountRanges { get; set; }
        int[] PanelIds { get; set; }
        List<IRangeFilter> SerialNumberRanges { get; set; }
        int[] ServicePackages { get; set; }
        List<PanelDeviceTypes> PanelDeviceTypes { get; set; }
        string UserName { get; set; }
        List<IRangeFilter> MobilePhoneNumberRanges { get; set; }
        List<IRangeFilter> VersionNumberRanges { get; set; }
        PanelCommunicationModuleTypeForSearchFields[] CommunicationModules { get; set; }
        CommunicationStatusEnum[] PanelCommunicationStatus { get; set; }
        /// <summary>
        /// Take and Skip are nullable, so paging can be left unset.
        /// </summary>
        int? Take { get; set; }
        int? Skip { get; set; }
    }
}
