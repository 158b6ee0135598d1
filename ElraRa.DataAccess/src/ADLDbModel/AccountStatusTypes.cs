/*
 * Entity for one account status definition owned by a vendor, with a display name, description and
 * IsDefault flag; the Accounts and AccountHistory collections both point back at it.
 */
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel;

public class AccountStatusTypes
{
    public int Id { get; set; }

    public int KeyId { get; set; }

    public string DisplayName { get; set; }

    public string Description { get; set; }

    public int VendorId { get; set; }

    public bool IsDefault { get; set; }

    public virtual VendorTbl VendorTbl { get; set; }

    public virtual ICollection<AccountHistory> AccountHistory { get; set; } = new HashSet<AccountHistory>();

    public virtual ICollection<Accounts> Accounts { get; set; } = new HashSet<Accounts>();
}
