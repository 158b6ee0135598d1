using System.Linq;
using ElraRa.DataAccess.ADLDbModel;

namespace ElraRa.DataAccess;

public partial class VendorsDal
{
    public int GetVendorIdByAccountId(string accountId)
    {
        using (var ctx = new HC_DBEntities())
        {
            // First throws if the account does not exist, like GetVendorIdByUserId.
            return ctx.Accounts.Where(o => o.AccountNumber == accountId).Select(o => o.VendorId).First();
        }
    }
}
