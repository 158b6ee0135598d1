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
                return BuildInstallationAccount(ctx, panel, resident);
            }
        }

        /// <summary>
        /// The installation account of the panel with this account number (with its resident's details), or null when
        /// no panel or resident is found.
        /// </summary>
        public IInstallationAccount GetUserAccount(string accountNumber)
        {
            using (var ctx = new HC_DBEntities())
            {
                var panel = ctx.CpTbl.FirstOrDefault(o => o.Account == accountNumber && o.Deleted == null);
                var resident = panel == null ? null : ctx.CpUsrTbl.FirstOrDefault(o => o.iCpId == panel.CpId);
                return BuildInstallationAccount(ctx, panel, resident);
            }
        }

        private IInstallationAccount BuildInstallationAccount(HC_DBEntities ctx, CpTbl panel, CpUsrTbl resident)
        {
            if (panel == null || resident == null)
            {
                return null;
            }

            return BuildInstallationAccountFromDbData(new UserDbAccountStatus
            {
                CpTbl = panel,
                CpUsrTbl = resident,
                CmsUserTbl = ctx.CmsUserTbl.First(o => o.CmsUserId == resident.iUsrId),
                AccountData = ctx.Accounts.First(o => o.AccountNumber == panel.Account)
            });
        }
    }
}
