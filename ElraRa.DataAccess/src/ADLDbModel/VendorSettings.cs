/*
 * Entity storing one vendor setting as a nullable string Value, typed through SettingTypeId and
 * VendorSettingsTypes, with UTC creation and update times.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class VendorSettings
{
    public int Id { get; set; }

    public int VendorId { get; set; }

    public int SettingTypeId { get; set; }

    public string? Value { get; set; }

    public DateTime CreatedUtc { get; set; }

    public DateTime UpdatedUtc { get; set; }

    public virtual VendorSettingsTypes VendorSettingsTypes { get; set; } = null!;

    public virtual VendorTbl VendorTbl { get; set; } = null!;
}
