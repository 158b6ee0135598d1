/*
 * Entity for a row of a panel search view. It flattens a panel's account, SIM, serial, device
 * type, three software version parts, service package, vendor and user name into one record.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class vwPanelSearch
{
    public string? Account { get; set; }

    public string SimNum { get; set; } = null!;

    public string? SerialNumber { get; set; }

    public int DeviceType { get; set; }

    public string MajorSoftwareVersion { get; set; } = null!;

    public string MinorSoftwareVersion { get; set; } = null!;

    public string MicroSoftwareVersion { get; set; } = null!;

    public int? OnboardCommunicationModules { get; set; }

    public int ServicePackageId { get; set; }

    public string? CodeName { get; set; }

    public int VendorId { get; set; }

    public string VendorName { get; set; } = null!;

    public string UserName { get; set; } = null!;

    /// <summary>
    /// These nullable numeric columns sit beside the string SerialNumber and Account.
    /// </summary>
    public long? intSerialNumber { get; set; }

    public int? intAccountNumber { get; set; }

    public long? MobilNumber { get; set; }

    public int? cpVersion { get; set; }

    public int CpId { get; set; }

    /// <summary>
    /// Both panel online-state timestamps are nullable.
    /// </summary>
    public DateTime? PanelOnlineStateUpdatedUTC { get; set; }

    public DateTime? PanelOnlineStateOfflineAlertSentUtc { get; set; }
}
