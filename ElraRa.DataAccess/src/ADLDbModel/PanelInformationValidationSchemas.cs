/*
 * Validation schema stored as JSON text, with a description, an integer of communication types, a
 * default flag and a GUID.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PanelInformationValidationSchemas
{
    public int Id { get; set; }

    public string Description { get; set; }

    public string JsonData { get; set; }

    public int CommunicationTypes { get; set; }

    public bool IsDefault { get; set; }

    public Guid Guid { get; set; }

    /// <summary>
    /// Each of the two join collections starts empty; they link this schema to panel version ranges
    /// and to service packages.
    /// </summary>
    public virtual ICollection<PanelInformationPanelVersions> PanelInformationPanelVersions { get; set; } = new HashSet<PanelInformationPanelVersions>();

    public virtual ICollection<PanelInformationServicePackages> PanelInformationServicePackages { get; set; } = new HashSet<PanelInformationServicePackages>();
}
