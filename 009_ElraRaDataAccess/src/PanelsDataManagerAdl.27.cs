using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {
        /// <summary>
        /// The account of the panel the resident lives at, or null when the resident has no panel.
        /// </summary>
        public IInstallationAccount GetResidentAccount(int userId)
        {
            using (var ctx = new HC_DBEntities())
            {
                var resident = ctx.CpUsrTbl.FirstOrDefault(o => o.iUsrId == userId);
                var panel = resident == null ? null : ctx.CpTbl.FirstOrDefault(o => o.CpId == resident.iCpId);
                if (panel == null)
                {
                    return null;
                }

                return BuildInstallationAccountFromDbData(new UserDbAccountStatus
                {
                    CpTbl = panel,
                    CpUsrTbl = resident,
                    CmsUserTbl = ctx.CmsUserTbl.First(o => o.CmsUserId == userId),
                    AccountData = ctx.Accounts.First(o => o.AccountNumber == panel.Account)
                });
            }
        }
    }
}
