/*
 * Loads panels joined to their accounts (every panel when cpId is null). It then loads the
 * event-uploader subscribers for the distinct vendors in one query and groups them by vendor, so
 * that each panel gets its vendor's subscriber ids.
 */
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.EventUploader;

namespace ElraRa.DataAccess.EventUploader
{
    public partial class HcPanelCacheDataAccess
    {
        /// <summary>
        /// Each panel (all when cpId is null) with its account's vendor and that vendor's event-uploader subscribers.
        /// </summary>
        private IList<PanelSubscriberRegistration> GetPanelsData(int? cpId)
        {
            using (var context = new HC_DBEntities())
            {
                // This is an inner join: a panel whose account number matches no account is left
                // out, and one matching several accounts yields several rows.
                var panels = context.CpTbl.Where(p => cpId == null || p.CpId == cpId)
                    .Join(context.Accounts, p => p.Account, a => a.AccountNumber, (p, a) => new { p.CpId, p.Account, a.VendorId })
                    .ToList();
                var vendorIds = panels.Select(p => p.VendorId).Distinct().ToList();
                // A lookup returns an empty sequence for a vendor with no subscribers, so
                // SubscriberIds is then an empty list rather than null.
                var subscribers = context.EupVendorsSubscribers.Where(s => vendorIds.Contains(s.VendorId)).ToList()
                    .ToLookup(s => s.VendorId, s => s.SubscriberId);
                return panels.Select(p => new PanelSubscriberRegistration
                {
                    PanelId = p.CpId,
                    Account = p.Account,
                    VendorId = p.VendorId,
                    SubscriberIds = subscribers[p.VendorId].ToList()
                }).ToList();
            }
        }
    }
}
