/*
 * Join row linking a validation schema to a service package; each integer id backs its own
 * navigation property.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PanelInformationServicePackages
{
    public int Id { get; set; }

    public int ValidationSchemaId { get; set; }

    public int ServicePackageId { get; set; }

    public virtual ServicePackages ServicePackage { get; set; }

    public virtual PanelInformationValidationSchemas ValidationSchema { get; set; }
}
