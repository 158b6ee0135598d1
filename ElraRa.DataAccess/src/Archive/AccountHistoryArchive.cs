/*
 * A plain property class for one account record, with settable fields and no logic.
 */
namespace ElraRa.DataAccess.Archive;

public class AccountHistoryArchive
{
    public int Id { get; set; }

    /// <summary>
    /// The null! initializer only silences nullable warnings, so the value stays null until set.
    /// </summary>
    public string AccountNumber { get; set; } = null!;

    public int VendorId { get; set; }

    public int Status { get; set; }

    public int ServicePackageId { get; set; }

    public bool HasPets { get; set; }

    public string? Notes { get; set; }

    public string ServiceProviderAccountNumber { get; set; } = null!;

    public DateTime CreatedUtc { get; set; }

    /// <summary>
    /// Unlike the nullable UpdatedUtc in the state classes, this one holds DateTime.MinValue if
    /// never assigned.
    /// </summary>
    public DateTime UpdatedUtc { get; set; }
}
