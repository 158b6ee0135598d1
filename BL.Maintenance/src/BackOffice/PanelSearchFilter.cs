/*
 * Holds the criteria for a panel search: ID lists, range lists, enum sets, a user name and
 * optional Take and Skip values. Callers fill in only the properties they need before the object
 * is used as an IPanelSearchFilter.
 */
using System.Collections.Generic;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace BL.Maintenance.BackOffice;

public class PanelSearchFilter : IPanelSearchFilter
{
    public int[] UserVendorIds { get; set; }
    public int[] Groups { get; set; }
    public int[] Vendors { get; set; }
    public List<IRangeFilter> AccountRanges { get; set; }
    public int[] PanelIds { get; set; }
    public List<IRangeFilter> SerialNumberRanges { get; set; }
    public int[] ServicePackages { get; set; }
    public List<PanelDeviceTypes> PanelDeviceTypes { get; set; }
    public string UserName { get; set; }
    public List<IRangeFilter> MobilePhoneNumberRanges { get; set; }
    public List<IRangeFilter> VersionNumberRanges { get; set; }
    public PanelCommunicationModuleTypeForSearchFields[] CommunicationModules { get; set; }
    public CommunicationStatusEnum[] PanelCommunicationStatus { get; set; }
    public int? Take { get; set; }
    public int? Skip { get; set; }

    /// <summary>
    /// Only UserVendorIds and the four range lists start as empty collections. Groups, Vendors,
    /// PanelIds, ServicePackages, PanelDeviceTypes, CommunicationModules and
    /// PanelCommunicationStatus stay null until a caller sets them.
    /// </summary>
    public PanelSearchFilter()
    {
        UserVendorIds = [];
        AccountRanges = [];
        SerialNumberRanges = [];
        MobilePhoneNumberRanges = [];
        VersionNumberRanges = [];
    }
}
