/*
 * Entity for an account number held for a vendor, with nullable InRegistration and InUse times and
 * a nullable integer IsFree.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class VendorAvailableAccounts
{
    public int Id { get; set; }

    public int VendorId { get; set; }

    public string AccountNumber { get; set; } = null!;

    public DateTime? InRegistration { get; set; }

    public DateTime? InUse { get; set; }

    public int? IsFree { get; set; }

    public virtual VendorTbl Vendor { get; set; } = null!;
}
