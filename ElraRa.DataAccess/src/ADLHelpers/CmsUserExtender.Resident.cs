using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.Users;
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.DataAccess.ADLHelpers
{
    public static partial class CmsUserExtender
    {
        /// <summary>
        /// The resident of the panel that carries this account number; null for an empty or unknown account.
        /// </summary>
        public static ExtendedCmsUser GetResident(this HC_DBEntities ctx, string account)
        {
            if (string.IsNullOrEmpty(account))
            {
                return null;
            }

            var panelId = ctx.CpTbl.Where(cp => cp.Account == account).Select(cp => (int?)cp.CpId).FirstOrDefault();
            return panelId.HasValue ? ctx.GetResident(panelId.Value) : null;
        }

        /// <summary>
        /// The resident user linked to the panel; null when the panel has none.
        /// </summary>
        public static ExtendedCmsUser GetResident(this HC_DBEntities ctx, int panelId)
        {
            var resident = ctx.CpUsrTbl.Where(cu => cu.iCpId == panelId)
                              .Join(ctx.CmsUserTbl, cu => cu.iUsrId, u => u.CmsUserId, (cu, u) => u)
                              .FirstOrDefault(u => u.SecurityLevelId == (int)AdlUserRolesEnum.Resident);
            return resident == null ? null : ctx.ToExtendedCmsUser(resident);
        }

        /// <summary>
        /// Adds what is read beside the user row: the type of its first caregiver sharing row, and
        /// the package and emergency-phone permission of its first linked panel and that panel's account.
        /// </summary>
        public static ExtendedCmsUser ToExtendedCmsUser(this HC_DBEntities ctx, CmsUserTbl user)
        {
            var panel = ctx.CpUsrTbl.Where(cu => cu.iUsrId == user.CmsUserId)
                           .Join(ctx.CpTbl, cu => cu.iCpId, cp => cp.CpId, (cu, cp) => cp).FirstOrDefault();
            return new ExtendedCmsUser
            {
                CmsUser = user,
                CareGiverType = ctx.ShareInfTbl.Where(s => s.ShareUserId == user.CmsUserId && s.PatientId != user.CmsUserId)
                                   .Select(s => s.CareGiverType).FirstOrDefault() ?? string.Empty,
                PanelServicePackage = panel == null ? null : (PanelServicePackages)panel.ControlPanelServicePackageId,
                ServicePackageCode = panel == null ? null : ctx.Accounts.Where(a => a.AccountNumber == panel.Account)
                                                                .Select(a => a.ServicePackage.CodeName).FirstOrDefault(),
                AllowEmergencyPhoneModifications = panel?.AllowEmergencyPhoneModifications
            };
        }
    }
}
