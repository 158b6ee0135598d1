/*
 * Version range per panel device type for command types, with bounds held as strings, unlike the
 * integer bounds of PanelInformationPanelTypeVersionRanges.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PanelTypeVersionRanges
{
    public int Id { get; set; }

    public string PanelDeviceType { get; set; }

    public string MinimalVersion { get; set; }

    public string MaximalVersion { get; set; }

    public Guid guid { get; set; }

    /// <summary>
    /// Joins this range to command types; starts empty.
    /// </summary>
    public virtual ICollection<PanelCommandTypePanelTypes> PanelCommandTypePanelTypes { get; set; } = new HashSet<PanelCommandTypePanelTypes>();
}
