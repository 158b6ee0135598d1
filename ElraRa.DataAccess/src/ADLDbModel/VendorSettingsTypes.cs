/*
 * Entity naming a kind of vendor setting, with an integer SettingsType and a Guid RowId beside its
 * integer key.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class VendorSettingsTypes
{
    public int Id { get; set; }

    public Guid RowId { get; set; }

    public string Name { get; set; } = null!;

    public int SettingsType { get; set; }

    /// <summary>
    /// Every VendorSettings row of this type, starting empty on a new instance.
    /// </summary>
    public virtual ICollection<VendorSettings> VendorSettings { get; set; } = new HashSet<VendorSettings>();
}
