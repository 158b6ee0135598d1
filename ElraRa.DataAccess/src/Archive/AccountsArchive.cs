/*
 * A plain property class with the same fields as AccountHistoryArchive plus a RowId.
 */
namespace ElraRa.DataAccess.Archive;

public class AccountsArchive
{
    public int Id { get; set; }

    public string AccountNumber { get; set; } = null!;

    public int VendorId { get; set; }

    public int Status { get; set; }

    public int ServicePackageId { get; set; }

    public bool HasPets { get; set; }

    /// <summary>
    /// Notes is the only nullable string here; the other strings start as null until assigned.
    /// </summary>
    public string? Notes { get; set; }

    public string ServiceProviderAccountNumber { get; set; } = null!;

    public DateTime CreatedUtc { get; set; }

    public DateTime UpdatedUtc { get; set; }

    public long RowId { get; set; }
}
