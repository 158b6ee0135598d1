/*
 * Entity with the same scalar columns as Accounts except the two compliance settings, plus
 * navigations to the service package, status type and vendor rows.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel;

public class AccountHistory
{
    public int Id { get; set; }

    public string AccountNumber { get; set; }

    public int VendorId { get; set; }

    public int Status { get; set; }

    public int ServicePackageId { get; set; }

    public bool HasPets { get; set; }

    public string Notes { get; set; }

    public string ServiceProviderAccountNumber { get; set; }

    public DateTime CreatedUtc { get; set; }

    /// <summary>
    /// Non-nullable, so a newly built instance holds DateTime.MinValue until it is set.
    /// </summary>
    public DateTime UpdatedUtc { get; set; }

    public virtual ServicePackages ServicePackage { get; set; }

    public virtual AccountStatusTypes StatusNavigation { get; set; }

    public virtual VendorTbl Vendor { get; set; }
}
