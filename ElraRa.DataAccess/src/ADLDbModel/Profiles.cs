/*
 * Profile property data for a user GUID: property names, string values, binary values and a last
 * update date.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class Profiles
{
    public Guid UserId { get; set; }

    public string PropertyNames { get; set; }

    public string PropertyValueStrings { get; set; }

    public byte[] PropertyValueBinary { get; set; }

    public DateTime LastUpdatedDate { get; set; }
}
