/*
 * Looks up the account text of a panel row in CpTbl by its CpId; one overload opens and disposes
 * its own context, the other runs on the caller's context.
 */
using ElraRa.DataAccess.ADLDbModel;
using System;
using System.Linq;

namespace ElraRa.DataAccess.ADLHelpers
{
    public static class PanelHelperDA
    {
        /// <summary>
        /// Get Account using CpTbl
        /// </summary>
        /// <param name="panelId">Panel Id</param>
        public static string GetAccountByPanelId(int panelId)
        {
            using (var ctx = new HC_DBEntities())
            {
                return GetAccountByPanelId(panelId, ctx);
            }
        }

        public static string GetAccountByPanelId(int panelId, HC_DBEntities ctx)
        {
            var cpTbl = ctx.CpTbl.FirstOrDefault(o => o.CpId == panelId);

            if (cpTbl != null)
            {
                return cpTbl.Account;
            }
            else
            {
                // A missing row throws rather than returning null.
                throw new Exception(string.Format("There is no account in CpTbl with cpid : {0}", panelId));
            }
        }
    }
}
