/*
 * Carries account, version, vendor, service package and panel device type values as plain settable
 * properties, with no logic of its own.
 */
using System;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Enums;

namespace BL.Maintenance.BackOffice
{
public class ConfigurationInformationFilter : IConfigurationInformationFilter
{
    public int? Account { get; set; }
    public string Version { get; set; }
    public int? VendorId { get; set; }
    public int? ServicePackageId { get; set; }
    /// <summary>
    /// Unlike the nullable ints, this always holds a value, which is the enum's default when never
    /// set.
    /// </summary>
    public PanelDeviceTypes PanelDeviceType { get; set; }
    
}
	
}
