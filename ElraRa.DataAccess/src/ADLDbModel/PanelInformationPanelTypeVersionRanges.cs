/*
 * Version range for a panel device type, with integer bounds, joined to validation schemas through
 * PanelInformationPanelVersions.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PanelInformationPanelTypeVersionRanges
{
    public int Id { get; set; }

    public string PanelDeviceType { get; set; }

    public int MinimumVersion { get; set; }

    /// <summary>
    /// Nullable, so a range can have no upper bound.
    /// </summary>
    public int? MaximumVersion { get; set; }

    public Guid Guid { get; set; }

    public virtual ICollection<PanelInformationPanelVersions> PanelInformationPanelVersions { get; set; } = new HashSet<PanelInformationPanelVersions>();
}
