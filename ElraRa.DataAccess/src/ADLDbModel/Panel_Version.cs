/*
 * Version details for one panel, keyed by the same Panel_ID as Panel_Info. Each version part
 * (application, boot, loaders, system file and security algorithms) is a major and minor string
 * pair, with separate RF version fields.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class Panel_Version
{
    public int Panel_ID { get; set; }

    public string ReleaseNumber { get; set; }

    public string PanelType { get; set; }

    public string Hardware { get; set; }

    public string MajorApplication { get; set; }

    public string MinorApplication { get; set; }

    public string MemoryMap { get; set; }

    /// <summary>
    /// Each part is split into separate major and minor strings, with no combined number.
    /// </summary>
    public string MajorBoot { get; set; }

    public string MinorBoot { get; set; }

    public string MajorUpadateLoader { get; set; }

    public string MinorUpdateLoader { get; set; }

    public string MajorMasterLoader { get; set; }

    public string MinorMasterLoader { get; set; }

    public string MajorSystemFile { get; set; }

    public string MinorSystemFile { get; set; }

    public string MajorSecAlgs { get; set; }

    public string MinorSecAlgs { get; set; }

    public string ApplicationId { get; set; }

    public string CustomerId { get; set; }

    public string CurrentVersion { get; set; }

    /// <summary>
    /// RF module version parts are kept apart from the main version parts.
    /// </summary>
    public string RfHardware { get; set; }

    public string RfMajor { get; set; }

    public string RfMinor { get; set; }

    public string RfBuild { get; set; }

    public string RfMemoryMap { get; set; }

    /// <summary>
    /// Three non-nullable support flags, so each is always true or false.
    /// </summary>
    public bool TimeZoneSupport { get; set; }

    public bool SecurityDeviceWithDeviceTypeSupport { get; set; }

    public bool PanelConfigurationsSupport { get; set; }

    /// <summary>
    /// Back link to the panel record sharing this Panel_ID.
    /// </summary>
    public virtual Panel_Info Panel { get; set; }
}
