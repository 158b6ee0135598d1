/*
 * Join row between a version range and a validation schema; each integer id backs the navigation
 * of the same name.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PanelInformationPanelVersions
{
    public int Id { get; set; }

    public int ValidationSchemaId { get; set; }

    public int PanelVersionRangeId { get; set; }

    public virtual PanelInformationPanelTypeVersionRanges PanelVersionRange { get; set; }

    public virtual PanelInformationValidationSchemas ValidationSchema { get; set; }
}
